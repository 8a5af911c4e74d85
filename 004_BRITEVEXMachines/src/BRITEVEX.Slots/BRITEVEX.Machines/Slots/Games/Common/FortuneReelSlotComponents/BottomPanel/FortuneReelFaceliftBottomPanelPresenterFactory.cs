/*
 * Supplies the bottom-panel presenters for the total-win info and the welcome text, replacing two
 * of the feature-bet facelift defaults.
 */
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents.Factory;
using BRITEVEX.TextResources;

namespace BRITEVEX.Machines.Slots.Games.Common.FortuneReelSlotComponents.BottomPanel
{
	internal class FortuneReelFaceliftBottomPanelPresenterFactory : FeatureBetFaceliftBottomPanelPresenteryFactory
	{
		public override IShowTotalWinInfoPresenter CreateShowTotalWinInfoPresenter()
		{
			// Unlike the default, the presenter also receives the slot state and the start-game
			// response from the bottom panel component.
			return new ShowTotalWinInfoWithInitialPresenter(
				BottomPanel, BottomPanelComponent,
				BottomPanel.FramePulse, BetManager, GameEnvironment.SlotState, BottomPanelComponent.StartGameResponse);
		}

		public override IBottomPanelPresenter CreateWelcomeTextPresenter()
		{
			return new WelcomeTextInTotalWinPresenter(BottomPanel, 30, AppResources.Facelift_Slot_Bottom_Panel_Lines_Count_With_Feature);
		}
	}
}
