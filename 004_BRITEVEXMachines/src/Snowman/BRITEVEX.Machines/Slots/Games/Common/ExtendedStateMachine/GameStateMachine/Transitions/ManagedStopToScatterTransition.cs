/*
 * Replaces the base StopToScatter test with a feature-only check that accepts when a minigame
 * feature is pending and a bonus feature is not. Its constraint is SpinResponse rather than
 * SpinResponseEx, and the response object is never read.
 */
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.Transitions;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Core;

namespace BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.GameStateMachine.Transitions
{
    internal class ManagedStopToScatterTransition<TResponse> :
        StopToScatter<TResponse>
        where TResponse : SpinResponse
    {
        private readonly FeatureAvailabilityByIdProviderHolder _featureAvailabilityByIdProvider;

        /// <inheritdoc />
        public ManagedStopToScatterTransition(Evtero.Fsm.BaseState targetState, ResponseHolder<TResponse> responseHolder,
            FeatureAvailabilityByIdProviderHolder featureAvailabilityByIdProvider)
            : base(targetState, responseHolder)
        {
            _featureAvailabilityByIdProvider = featureAvailabilityByIdProvider;
        }

        /// <summary>
        /// Overrides without calling base.ResponseEventTest, so the base scatter condition plays no
        /// part.
        /// </summary>
        protected override bool ResponseEventTest(Events.ResponseEvent<TResponse> re)
        {
            var hasBonusGameFeature = _featureAvailabilityByIdProvider.FeatureAvailabilityByIdProvider.HasNextFeature(FeatureKey.BonusManagerId);
            var hasMinigameFeature = _featureAvailabilityByIdProvider.FeatureAvailabilityByIdProvider.HasNextFeature(FeatureKey.MinigameManagerId);

            // Example: bonus false and minigame true gives true. A pending bonus gives false
            // whatever the minigame flag, and with nothing pending the result is also false.
            return !hasBonusGameFeature && hasMinigameFeature;
        }
    }
}
