/*
 * Extends the progress-panel bottom panel for the wizard game: it gives other components the
 * total-win text object and supplies its own total-win presenter in place of the base one.
 */
using Evtero;
using Evtero.Scene;
using SYDENOR.Common.Resources;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.Slots.Components.ProgressPanel;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Games.Game336
{
	internal class WizardOfLuckBottomPanelComponent : ProgressPanelSkipBottomPanelComponent
	{
		#region Constructors

		public WizardOfLuckBottomPanelComponent(
			Game game, 
			BetManager betManager, 
			ResourceManager resourceManager, 
			UIFactory uiFactory, 
			MachinesUIFactory machinesUiFactory, 
			IOverlayFactory loadingOverlayFactory, 
			GameSession gameSession, 
			MachinesEventAggregator machinesEventAggregator, 
			AutospinFeature autospinFeature) : base(
				game, 
				betManager, 
				resourceManager, 
				uiFactory, 
				machinesUiFactory, 
				loadingOverlayFactory, 
				gameSession, 
				machinesEventAggregator, 
				autospinFeature)
		{
		}

		#endregion

		#region Public functions

		/// <summary>
		/// Returns the bottom panel's TotalWinText scene object itself, so callers work directly on
		/// the panel's total-win text.
		/// </summary>
		public SceneObject GetTotalWinObject()
		{
			return BottomPanel.TotalWinText;
		}

		#endregion

		/// <summary>
		/// Override hook for the presenter: the wizard version receives the frame pulse, bet
		/// manager and state machine along with the panel and this component.
		/// </summary>
		protected override ShowTotalWinInfoPresenter CreateShowTotalWinInfoPresenter()
		{
			return new WizardOfLuckTotalWinInfoPresenter(BottomPanel, this, BottomPanel.FramePulse, _betManager, StateMachine);
		}
	}
}
