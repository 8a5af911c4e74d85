/*
 * Sends EndOfRespins to BeginFreeSpins when free spins are about to start and this was not the
 * last respin.
 */
using BRITEVEX.Machines.Networking.Model;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.Transitions.Infra;

namespace BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.GameStateMachine.Respin.Transitions
{
    /// <summary>
    /// переход из состояния EndOfRespins в состояние BeginFreeSpins
    /// 
    /// запускается если
    /// - НЕ ПОСЛЕДНИЙ РЕСПИН 
    /// - спин аттрибут NEXTSPIN = FREESPINFIRST
    /// </summary>
    public class FeatureEndOfRespinsToBeginFreeSpin<TResponse> : ResponseTransition<TResponse>
        where TResponse: SpinResponseEx
    {
        /// <inheritdoc />
        public FeatureEndOfRespinsToBeginFreeSpin(Evtero.States.AbstractState targetState, ResponseHolder<TResponse> responseHolder) : base(targetState, responseHolder)
        {
        }

        protected override bool ResponseEventTest(global::ReelsEngine.BaseGame.StateMachine.Events.ResponseEvent<TResponse> re)
        {
            // Both flags must hold. With WasLastRespin true the result is false even when
            // NextSpinWillBeFirstFreeSpin is true; with WasLastRespin false the result equals
            // NextSpinWillBeFirstFreeSpin.
            return !re.Response.Respin.WasLastRespin && re.Response.Spin.NextSpinWillBeFirstFreeSpin;
        }
    }
}
