/*
 * Transition from bonus recovery back to initialization, taken when the shared provider reports no
 * next feature under the bonus manager id.
 */
using Evtero.Fsm;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.Events;
using ReelsEngine.BaseGame.StateMachine.Transitions;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Core;

namespace BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.GameStateMachine.Transitions
{
    public class ManagedBonusRecoveryToInitTransition<TResponse> : BonusRecoveryToInit<TResponse>
        where TResponse : SpinResponse
    {
        private readonly FeatureAvailabilityByIdProviderHolder _featureAvailabilityByIdProvider;

        public ManagedBonusRecoveryToInitTransition(Evtero.States.AbstractState targetState, ResponseHolder<TResponse> responseHolder,
            FeatureAvailabilityByIdProviderHolder featureAvailabilityByIdProvider) : base(targetState, responseHolder)
        {
            _featureAvailabilityByIdProvider = featureAvailabilityByIdProvider;
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            // This is the exact negation of the bonus-recovery-to-bonus test. A provider answering
            // true makes this return false, so control goes to Bonus instead. No field of the
            // response is read.
            return !_featureAvailabilityByIdProvider.FeatureAvailabilityByIdProvider.HasNextFeature(FeatureKey.BonusManagerId);
        }
    }
}
