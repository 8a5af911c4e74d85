/*
 * Transition from initialization to idle, for a session with no pending feature whose next spin is
 * regular.
 */
using Evtero.Fsm;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.Events;
using ReelsEngine.BaseGame.StateMachine.Transitions;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Core;

namespace BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.GameStateMachine.Transitions
{
    internal class ManagedInitToIdleTransition<TResponse> : InitToIdle<TResponse>
        where TResponse : SpinResponseEx
    {
        private readonly FeatureAvailabilityByIdProviderHolder _featureAvailabilityByIdProvider;

        public ManagedInitToIdleTransition(Evtero.States.AbstractState targetState, ResponseHolder<TResponse> responseHolder, FeatureAvailabilityByIdProviderHolder featureAvailabilityByIdProvider) : base(targetState, responseHolder)
        {
            _featureAvailabilityByIdProvider = featureAvailabilityByIdProvider;
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            // The no-bonus, no-minigame condition is shared with the free-spin-recovery
            // transition. The two differ only in the spin flag: NextSpinWillBeRegular here versus
            // NextSpinWillBeFreeSpin there.
            var hasBonusFeature = _featureAvailabilityByIdProvider.FeatureAvailabilityByIdProvider.HasNextFeature(FeatureKey.BonusManagerId);
            var hasMinigameFeature = _featureAvailabilityByIdProvider.FeatureAvailabilityByIdProvider.HasNextFeature(FeatureKey.MinigameManagerId);
            // Example: both ids absent but NextSpinWillBeRegular false gives false, so this test
            // does not lead to Idle.
            return !hasBonusFeature && !hasMinigameFeature && re.Response.Spin.NextSpinWillBeRegular;
        }
    }
}
