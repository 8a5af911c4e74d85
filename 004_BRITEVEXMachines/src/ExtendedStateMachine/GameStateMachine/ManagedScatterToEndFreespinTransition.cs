/*
 * Transition from scatter to end of free spins, for a free spin that was the last of its run, with
 * no bonus feature pending.
 */
using Evtero.Fsm;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.Transitions;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Contracts;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Core;

namespace BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.GameStateMachine.Transitions
{
    internal class ManagedScatterToEndFreespinTransition<TResponse> : ScatterToEndFreespin<TResponse>
        where TResponse : SpinResponseEx
    {
        private readonly FeatureAvailabilityByIdProviderHolder _featureAvailabilityByIdProvider;

        public ManagedScatterToEndFreespinTransition(Evtero.States.AbstractState targetState, ResponseHolder<TResponse> responseHolder, FeatureAvailabilityByIdProviderHolder featureAvailabilityByIdProvider) : base(targetState, responseHolder)
        {
            _featureAvailabilityByIdProvider = featureAvailabilityByIdProvider;
        }

        protected override bool ResponseEventTest(global::ReelsEngine.BaseGame.StateMachine.Events.ResponseEvent<TResponse> re)
        {
            // This pairs with the scatter-to-free-spin test. Both need no bonus id and WasFreeSpin
            // true, and they differ only in NextSpinWillBeFreeSpin, which must be false here. For
            // a free spin with no bonus id, exactly one of the two passes.
            return !_featureAvailabilityByIdProvider.FeatureAvailabilityByIdProvider.HasNextFeature(FeatureKey.BonusManagerId) && re.Response.Spin.WasFreeSpin && !re.Response.Spin.NextSpinWillBeFreeSpin;
        }
    }
}
