/*
 * Lets EndOfRespins fall back to Idle when neither a bonus feature nor a minigame feature is
 * pending, deciding from the feature provider alone.
 */
using BRITEVEX.Machines.Networking.Model;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.Transitions.Infra;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Core;

namespace BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.GameStateMachine.Respin.Transitions
{
    /// <summary>
    /// переход из состояния EndOfRespins в состояние Idle
    /// 
    /// запускается если:
    /// - НЕТ активного BonusGame Feature
    /// - НЕТ активного Minigame Feature
    /// </summary>
    public class EndRespinsToIdle<TResponse> : RepostResponseTransition<TResponse>
        where TResponse: SpinResponseEx
    {
        /// <summary>
        /// Holder shared with the machine; its inner provider is fetched anew on each test.
        /// </summary>
        private readonly FeatureAvailabilityByIdProviderHolder _featureAvailabilityByIdProvider;

        /// <inheritdoc />
        public EndRespinsToIdle(Evtero.States.AbstractState targetState, ResponseHolder<
            TResponse> responseHolder, FeatureAvailabilityByIdProviderHolder featureAvailabilityByIdProvider) 
            : base(targetState, responseHolder)
        {
            _featureAvailabilityByIdProvider = featureAvailabilityByIdProvider;
        }

        /// <inheritdoc />
        protected override bool ResponseEventTest(global::ReelsEngine.BaseGame.StateMachine.Events.ResponseEvent<TResponse> re)
        {
            var hasBonusGameFeature = _featureAvailabilityByIdProvider.FeatureAvailabilityByIdProvider.HasNextFeature(FeatureKey.BonusManagerId);
            var hasMinigameFeature = _featureAvailabilityByIdProvider.FeatureAvailabilityByIdProvider.HasNextFeature(FeatureKey.MinigameManagerId);
            
            // Neither pending gives true. A pending bonus gives false. A pending minigame without
            // a bonus also gives false, and that is the case EndRespinsToScatter accepts.
            return !hasBonusGameFeature && !hasMinigameFeature;
        }
    }
}
