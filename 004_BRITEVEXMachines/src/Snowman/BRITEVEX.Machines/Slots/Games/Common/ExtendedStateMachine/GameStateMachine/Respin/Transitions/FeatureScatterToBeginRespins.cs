/*
 * Starts a respin round from Scatter when the response says the next spin is a respin and no
 * minigame feature is pending. It combines a response flag with a provider query, and a pending
 * bonus feature does not affect it.
 */
using BRITEVEX.Machines.Networking.Model;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.Transitions.Infra;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Core;

namespace BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.GameStateMachine.Respin.Transitions
{
    /// <summary>
    /// переход из состояния scatter в состояние BeginRespins
    /// 
    /// запускается если
    /// - спин аттрибут RESPIN = 1
    /// - НЕТ активного Minigame Feature
    /// </summary>
    public class FeatureScatterToBeginRespins<TResponse> : ResponseTransition<TResponse>
        where TResponse: SpinResponseEx
    {
        private readonly FeatureAvailabilityByIdProviderHolder _featureAvailabilityByIdProvider;

        /// <inheritdoc />
        public FeatureScatterToBeginRespins(Evtero.States.AbstractState targetState, ResponseHolder<
            TResponse> responseHolder, FeatureAvailabilityByIdProviderHolder featureAvailabilityByIdProvider) 
            : base(targetState, responseHolder)
        {
            _featureAvailabilityByIdProvider = featureAvailabilityByIdProvider;
        }

        /// <inheritdoc />
        protected override bool ResponseEventTest(global::ReelsEngine.BaseGame.StateMachine.Events.ResponseEvent<TResponse> re)
        {
            var hasMinigameFeature = _featureAvailabilityByIdProvider.FeatureAvailabilityByIdProvider.HasNextFeature(FeatureKey.MinigameManagerId);

            // Example: respin flag true with no minigame pending gives true; with a minigame
            // pending it gives false, keeping the machine out of BeginRespins on this path.
            return re.Response.Respin.NextSpinWillBeRespin && !hasMinigameFeature;
        }
    }
}
