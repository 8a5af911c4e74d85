/*
 * Decides postponement by whether the latest feature builder data holds a collected "Reels
 * Jackpot". Without one, the Stop-state event is handled directly. With one, the popup event is
 * handled instead.
 */
using Core.Controllers.Infra.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Predicates;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Components.Composite
{
    public class JackpotPostponedConditionComponent : PostponedConditionComponent
    {
        private FeaturesEventDto _featuresEventDto;

        protected override bool HandleEvent(IEvent e)
        {
            var featureBuilderEvent = e as FeatureBuilderEvent;
            if (featureBuilderEvent != null)
            {
                _featuresEventDto = featureBuilderEvent.FeaturesEventDto;
                return false;
            }

            return base.HandleEvent(e);
        }

        public override bool ShouldHandleCustomEvent(IEvent e)
        {
            return e is ShowPopupInCustomOrderEvent && !IsPostponedByJackpot();
        }

        public override bool ShouldHandleStateMachineEvent(SpinResponseEx current, SpinResponseEx previous)
        {
            return IsPostponedByJackpot();
        }

        private bool IsPostponedByJackpot()
        {
            // Returns true when no collected jackpot is found.
            var command = new CheckIfCollectedJackpotExistsCommand(_featuresEventDto.GetFeatureBuilderInfo("Reels Jackpot"));
            command.Execute();
            return !command.Result;
        }
    }
}
