/*
 * Supplies this game's names to the shared progress panel: the scene node and animation ids the
 * base looks up, with PointFlyAlong switched on. Icon index and size pass straight through the
 * constructor.
 */
using BRITEVEX.Machines.Slots.Components.ProgressPanel;

namespace BRITEVEX.Machines.Slots.Games.Game326
{
	internal class PagodaBeautiesProgressPanelConstants : ProgressPanelConstants
	{
		#region Constructors
		public PagodaBeautiesProgressPanelConstants( int iconIndex, int iconSize ) : base( iconIndex, iconSize )
		{
		}
		#endregion

		#region Properties
		public override string ProgressPanel { get { return "progress_panel"; } }
		public override string PointFlyDuration { get { return "fly"; } }
		public override string PrizeCoin { get { return "totalwin_icon"; } }
		public override string PrizeCoinSpinAnimation { get { return "anim"; } }
		public override string FinishWinAnimation { get { return "final_win"; } }
		public override bool PointFlyAlong { get { return true; } }
		#endregion
	}
}
