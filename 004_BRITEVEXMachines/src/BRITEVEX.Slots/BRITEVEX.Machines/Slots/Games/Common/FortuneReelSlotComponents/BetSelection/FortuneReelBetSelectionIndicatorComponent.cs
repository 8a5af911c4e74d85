/*
 * Leaves the bet-selection popup button enabled again once a minigame ends, and passes every other
 * event to the base indicator.
 */
using Core.Controllers.Infra.Events;
using BRITEVEX.Machines.Slots.Games.Common.BetSelection;
using BRITEVEX.SlotEventDispatcher;

namespace BRITEVEX.Machines.Slots.Games.Common.FortuneReelSlotComponents.BetSelection
{
	internal class FortuneReelBetSelectionIndicatorComponent : BetSelectionIndicatorComponent
	{
		protected override bool HandleEvent(IEvent e)
		{
			// On this event the base handler is skipped and false is returned.
			if (e.IsSimpleEvent("MinigameEndedEvent"))
			{
				EnableBtnPopupOnStopRegularReels();
				return false;
			}
			return base.HandleEvent(e);
		}
	}
}
