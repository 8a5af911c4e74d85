/*
 * Returns EndOfRespins to FreeSpin when a non-first free spin follows and no bonus feature is
 * pending. Its RepostEvent override posts a new SpinEvent, so the following free spin is raised by
 * the machine rather than by outside input.
 */
using BRITEVEX.Machines.Networking.Model;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.Transitions.Infra;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Core;

namespace BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.GameStateMachine.Respin.Transitions
{
    /// <summary>
    /// переход из состояния EndOfRespins в состояние FreeSpin
    /// 
    /// запускается если:
    /// - НЕТ активного BonusGame Feature
    /// - спин аттрибут NEXTSPIN = FREESPIN
    /// - спин аттрибут NEXTSPIN не равен FREESPINFIRST
    /// </summary>
    public class EndRespinsToFreeSpin<TResponse> : RepostResponseTransition<TResponse>
        where TResponse : SpinResponseEx
    {
        /// <summary>
        /// The provider is read through this holder on every test, so each check uses whatever
        /// provider the holder has at that moment.
        /// </summary>
        private readonly FeatureAvailabilityByIdProviderHolder _featureAvailabilityByIdProvider;

        /// <inheritdoc />
        public EndRespinsToFreeSpin(Evtero.States.AbstractState targetState, ResponseHolder<TResponse> responseHolder,
            FeatureAvailabilityByIdProviderHolder featureAvailabilityByIdProvider)
            : base(targetState, responseHolder)
        {
            _featureAvailabilityByIdProvider = featureAvailabilityByIdProvider;
        }

        /// <inheritdoc />
        protected override void RepostEvent()
        {
            StateMachine.SendEvent(new Events.SpinEvent());
        }

        /// <inheritdoc />
        protected override bool ResponseEventTest(global::ReelsEngine.BaseGame.StateMachine.Events.ResponseEvent<TResponse> re)
        {
            // Example: no bonus pending, NextSpinWillBeFreeSpin true and
            // NextSpinWillBeFirstFreeSpin false gives true. Setting the first-free-spin flag gives
            // false, which is the case FeatureEndOfRespinsToBeginFreeSpin accepts when
            // WasLastRespin is false.
            return !_featureAvailabilityByIdProvider.FeatureAvailabilityByIdProvider.HasNextFeature(FeatureKey.BonusManagerId) && re.Response.Spin.NextSpinWillBeFreeSpin &&
                   !re.Response.Spin.NextSpinWillBeFirstFreeSpin;
        }
    }
}
