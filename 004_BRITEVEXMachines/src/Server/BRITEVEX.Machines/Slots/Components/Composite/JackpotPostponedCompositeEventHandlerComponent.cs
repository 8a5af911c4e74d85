/*
 * Postpones composite handling for jackpot spins. It caches the latest feature builder data and
 * keeps the panels disabled when a collected "Reels Jackpot" exists, during autospins, or when the
 * scatter state's response is a scatter or bonus. Panels are never disabled here.
 */
using Core.Controllers.Infra.Events;
using Evtero;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.States;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Predicates;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Components.Composite
{
    internal class JackpotPostponedCompositeEventHandlerComponent : PostponedCompositeEventHandlerComponent
    {
        private FeaturesEventDto _featuresEventDto;

        public JackpotPostponedCompositeEventHandlerComponent(ComponentFactory componentContext, MachinesEventAggregator eventAggregator, Game game, PostponedConditionComponent conditionSource) 
            : base(componentContext, eventAggregator, game, conditionSource)
        {
        }

        protected override bool HandleEvent(IEvent e)
        {
            // Feature builder events stop here with false and are not passed to the base. The
            // cached data feeds EnablePanels.
            var featureBuilderEvent = e as FeatureBuilderEvent;
            if (featureBuilderEvent != null)
            {
                _featuresEventDto = featureBuilderEvent.FeaturesEventDto;
                return false;
            }

            return base.HandleEvent(e);
        }

        protected override void EnablePanels()
        {
            // Relies on a FeatureBuilderEvent having set _featuresEventDto earlier in the spin.
            var command = new CheckIfCollectedJackpotExistsCommand(_featuresEventDto.GetFeatureBuilderInfo("Reels Jackpot"));
            command.Execute();
            if (command.Result || 
                GameEnvironment.SlotState.IsAutospins ||
                StateMachine.Scatter.CurrentResponse.IsScatter ||
                StateMachine.Scatter.CurrentResponse.IsBonus)
                return;

            base.EnablePanels();
        }

        protected override void DisablePanels()
        {
        }
    }
}
