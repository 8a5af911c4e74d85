/*
 * Transition from stop to end of free spins, for the last free spin of a run with no bonus or
 * minigame feature pending.
 */
using Evtero.Fsm;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.Transitions;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Contracts;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Core;

namespace BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.GameStateMachine.Transitions
{
    internal class ManagedStopToEndFreeSpinTransition<TResponse> : StopToEndFreeSpin<TResponse>
        where TResponse : SpinResponseEx
    {
        private readonly FeatureAvailabilityByIdProviderHolder _featureAvailabilityByIdProvider;

        public ManagedStopToEndFreeSpinTransition(Evtero.States.AbstractState targetState, ResponseHolder<TResponse> responseHolder, FeatureAvailabilityByIdProviderHolder featureAvailabilityByIdProvider) : base(targetState, responseHolder)
        {
            _featureAvailabilityByIdProvider = featureAvailabilityByIdProvider;
        }

        protected override bool ResponseEventTest(global::ReelsEngine.BaseGame.StateMachine.Events.ResponseEvent<TResponse> re)
        {
            // Both ids are read on every test, before either spin flag is checked.
            var hasBonusFeature = _featureAvailabilityByIdProvider.FeatureAvailabilityByIdProvider.HasNextFeature(FeatureKey.BonusManagerId);
            var hasMinigameFeature = _featureAvailabilityByIdProvider.FeatureAvailabilityByIdProvider.HasNextFeature(
                FeatureKey.MinigameManagerId);
            // Example: no ids, WasFreeSpin true and NextSpinWillBeFreeSpin false returns true.
            // Flip NextSpinWillBeFreeSpin to true and this test fails while the begin-free-spin
            // stop test passes.
            return !hasBonusFeature && !hasMinigameFeature && re.Response.Spin.WasFreeSpin && !re.Response.Spin.NextSpinWillBeFreeSpin;
        }
    }
}
