/*
 * Extends this game's free-spin stop animations with a decode step driven by a super stack when
 * the big-video option of the action-plan-builder component is on. OnInitialize replaces the
 * gift-spin stop animation with a lazily built plan, and MakeRequestToStopFreeSpinsAnimation
 * appends the same decode step to the base free-spin plan. Both paths take the super stack for the
 * response being stopped from the shared StackDetector and hand it, with the event aggregator and
 * the BigVideo object, to AppendDecodeAction.
 */
using JetBrains.Annotations;
using Evtero.Actions;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.StateMachine;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Machines.Slots.Games.Common.BigVideo;

namespace BRITEVEX.Machines.Slots.Games.Game323
{
    [UsedImplicitly]
    internal class CelticShoresFreeSpinAnimationComponent : FreespinAnimationComponent
    {
        private readonly CelticShoresActionPlanBuilderComponent _apbComponent;
        private readonly MachinesEventAggregator _aggregator;

        public CelticShoresFreeSpinAnimationComponent(CelticShoresActionPlanBuilderComponent apbComponent, MachinesEventAggregator aggregator)
        {
            _apbComponent = apbComponent;
            _aggregator = aggregator;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            var apb = GameEnvironment.GetActionPlanBuilder<BaseActionPlanBuilder>();

            // The flag is read once here; if it is off at initialization, the gift stop animation
            // keeps whatever the base set up.
            if (_apbComponent.IsBigVideoEnabled)
            {
                StateMachine.MakeRequestToStopGift.SetLazyAnimation(r =>
                {
                    // The gift path uses the gift-spin config and the free-spin sound model for
                    // its anticipation plan, and the lambda builds it from the response r it
                    // receives.
                    var action = apb.CheckAnticipationsBehavior(r.ViewReels, GameEnvironment.GameConfig.AnticipationConfig, GameEnvironment.GameConfig.GiftSpinConfig, GameEnvironment.FreeSpinSoundModel);

                    return action.AppendDecodeAction(_apbComponent.StackDetector.GetSuperStack(r), _aggregator, _apbComponent.BigVideo);
                });
            }
        }

        protected override AbstractIntervalAction MakeRequestToStopFreeSpinsAnimation(BaseActionPlanBuilder apb, 
            SpinResponseEx current, 
            SpinResponseEx previous)
        {
            var action = base.MakeRequestToStopFreeSpinsAnimation(apb, current, previous);
            
            // Unlike the gift path, the flag is checked on every call, and when it is off the base
            // plan is returned unchanged.
            if (!_apbComponent.IsBigVideoEnabled)
            {
                return action;
            }

            return action.AppendDecodeAction(_apbComponent.StackDetector.GetSuperStack(current), _aggregator, _apbComponent.BigVideo);
        }
    }
}
