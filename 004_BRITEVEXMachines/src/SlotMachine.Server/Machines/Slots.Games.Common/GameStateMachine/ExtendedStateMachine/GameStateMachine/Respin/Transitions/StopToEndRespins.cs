/*
 * Passes when respins are over. Either no further respin follows a spin that started a game or was
 * a respin, or the response sets IsRespinFinished, which passes on its own.
 */
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.Events;
using ReelsEngine.BaseGame.StateMachine.Transitions.Infra;
using Evtero.Fsm;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.GameStateMachine.Respin.Transitions
{
    public class StopToEndRespins<TResponse> : ResponseTransition<TResponse>
        where TResponse : SpinResponseEx
    {
        public StopToEndRespins(Evtero.States.AbstractState targetState,
            ResponseHolder<TResponse> responseHolder) : base(targetState, responseHolder) { }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            bool respinTest = !re.Response.Respin.NextSpinWillBeRespin &&
                (re.Response.Spin.IsStartGame || re.Response.Respin.WasRespin);

            // Example: NextSpinWillBeRespin false with WasRespin true passes. NextSpinWillBeRespin
            // true passes only if IsRespinFinished is true.
            return respinTest || re.Response.Respin.IsRespinFinished;
        }
    }
}
