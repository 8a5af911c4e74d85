/*
 * Filters events for postponed handling. Custom events pass only when they are
 * ShowPopupInCustomOrderEvent and the last round was not free spins. State-machine events pass
 * only while the features DTO does not list CoinsGrabFeature as available. HandleEvent refreshes
 * that DTO from every handled event before delegating to the base.
 */
using Core.Controllers.Infra.Events;
using BRITEVEX.Machines.Slots.Components.Composite;
using BRITEVEX.Machines.Slots.Games.Common.Commands;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.Composite
{
    internal class CashSlotPostponedConditionComponent: PostponedConditionComponent
    {
		private FeaturesEventDto _featuresEventDto;

        public override bool ShouldHandleCustomEvent(IEvent e)
        {
            return e is ShowPopupInCustomOrderEvent && !CurrentResponse.Spin.WasFreeSpinsLastRound;
        }

        public override bool ShouldHandleStateMachineEvent(Networking.Model.SpinResponseEx current, Networking.Model.SpinResponseEx previous)
        {
	        // _featuresEventDto starts null and is assigned only in HandleEvent, so this check
	        // reads whatever the most recently handled event produced.
	        return !_featuresEventDto.IsFeatureAvailable("CoinsGrabFeature");
        }

        protected override bool HandleEvent(IEvent e)
        {
	        // The command receives the previous DTO along with the event, and its result replaces
	        // the field.
	        _featuresEventDto = new GetFeatureDtoFromEventCommand(e, _featuresEventDto).GetCommandResult();
			
			return base.HandleEvent(e);
        }
    }
}
