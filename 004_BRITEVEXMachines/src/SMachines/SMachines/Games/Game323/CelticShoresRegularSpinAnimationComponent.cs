/*
 * Replaces the regular-spin stop animation with one that appends a super-stack decode step when
 * big video is enabled, and otherwise leaves the base stop animation in place.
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
    internal class CelticShoresRegularSpinAnimationComponent : RegularSpinAnimationComponent
    {
        private readonly CelticShoresActionPlanBuilderComponent _apbComponent;
        private readonly MachinesEventAggregator _aggregator;

        public CelticShoresRegularSpinAnimationComponent(CelticShoresActionPlanBuilderComponent apbComponent, MachinesEventAggregator aggregator)
        {
            _apbComponent = apbComponent;
            _aggregator = aggregator;
        }

        protected override void CreateStopAnimation(GameStateMachine<SpinResponseEx> sm, BaseActionPlanBuilder apb)
        {
            // The choice is made once, when the stop animation is created; after that the lambda
            // runs with each response r.
            if (_apbComponent.IsBigVideoEnabled)
            {
                sm.MakeRequestToStopRegularSpin.SetLazyAnimation(r =>
                {
                    // The super stack is taken from the response before the anticipation plan is
                    // built, and the anticipation uses the regular-spin config and sound model
                    // rather than the free-spin ones.
                    var ss = _apbComponent.StackDetector.GetSuperStack(r);

                    var action = apb.CheckAnticipationsBehavior(r.ViewReels, GameEnvironment.GameConfig.AnticipationConfig, GetRegularSpinConfig(), GetRegularSoundModel());

                    return action.AppendDecodeAction(ss, _aggregator, _apbComponent.BigVideo);
                });
            }
            else
            {
                base.CreateStopAnimation(sm, apb);
            }
        }
    }
}
