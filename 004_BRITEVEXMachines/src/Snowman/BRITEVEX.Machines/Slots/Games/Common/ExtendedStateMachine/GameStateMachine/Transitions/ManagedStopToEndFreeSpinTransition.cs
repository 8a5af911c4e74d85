/*
 * Narrows the base StopToEndFreeSpin transition. It accepts only when no bonus or minigame feature
 * is pending, the response was a free spin, and the next spin is not a free spin.
 */
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.Transitions;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Core;

namespace BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.GameStateMachine.Transitions
{
    internal class ManagedStopToEndFreeSpinTransition<TResponse> : 
        StopToEndFreeSpin<TResponse>
         where TResponse : SpinResponseEx
    {
        /// <summary>
        /// Protected so subclasses can query the same holder; the provider inside is fetched on
        /// each test.
        /// </summary>
        protected readonly FeatureAvailabilityByIdProviderHolder FeatureAvailabilityByIdProvider;

        /// <inheritdoc />
        public ManagedStopToEndFreeSpinTransition(Evtero.Fsm.BaseState targetState, ResponseHolder<TResponse> responseHolder, FeatureAvailabilityByIdProviderHolder featureAvailabilityByIdProvider) 
            : base(targetState, responseHolder)
        {
            FeatureAvailabilityByIdProvider = featureAvailabilityByIdProvider;
        }
        /// <summary>
        /// Replaces the base test entirely, since base.ResponseEventTest is never called.
        /// </summary>
        protected override bool ResponseEventTest(Events.ResponseEvent<TResponse> re)
        {
            var hasBonusGameFeature = FeatureAvailabilityByIdProvider.FeatureAvailabilityByIdProvider.HasNextFeature(FeatureKey.BonusManagerId);
            var hasMinigameFeature = FeatureAvailabilityByIdProvider.FeatureAvailabilityByIdProvider.HasNextFeature(FeatureKey.MinigameManagerId);

            // Example: WasFreeSpin true, NextSpinWillBeFreeSpin false and no features pending
            // gives true. Any pending bonus or minigame gives false, and so does a following free
            // spin.
            return !hasBonusGameFeature
                   && !hasMinigameFeature
                   && re.Response.Spin.WasFreeSpin
                   && !re.Response.Spin.NextSpinWillBeFreeSpin;
        }
    }
}
