/*
 * Mega-win popup with a share button. It closes with the CloseAndShare result and lets touches
 * reach that button through its own touch filter.
 */
using Evtero.Scene;
using SYDENOR.Common;
using BRITEVEX.Shared;
using RectangularTouchFilter = BRITEVEX.Shared.RectangularTouchFilter;

namespace BRITEVEX.Machines.UI.Popups.MegaWin
{
	[SYDENOR.Common.UI.SceneResource("Popups/MegaWin/sceneMegaWinWithSharePopup@.object", SYDENOR.Common.UI.ScreenConstructor.SimpleControl)]
	public class MegaWinWithSharePopup : MegaWinPopupBase
	{
		#region Fields
		private Evtero.SceneV2.Widgets.Button _shareBtn;
		#endregion

		#region Constructors
		public MegaWinWithSharePopup(SceneObject rootSceneObject, Navigator navigator) : base(rootSceneObject, navigator)
		{
			// Relies on InitializeComponents having found ShareBtn before this body runs.
			_shareBtn.Clicked += () => ClosePopup(MegaWinResult.CloseAndShare);
		}
		#endregion

		protected override void InitializeComponents()
		{
			_shareBtn = _sceneObject.BFSearch<Evtero.SceneV2.Widgets.Button>("ShareBtn");
			base.InitializeComponents();
		}

		/// <summary>
		/// Builds the filter with the "MegaWin" tag and the share button as its only listed scene
		/// object.
		/// </summary>
		protected override RectangularTouchFilter CreateTouchFilter()
		{
			return new RectangularTouchFilter(
				RectangularTouchFilter.Mode.WithoutException,
				"MegaWin",
				ExclusivityState.NormalDependence,
				new SceneObject[] { _shareBtn });
		}
	}
}
