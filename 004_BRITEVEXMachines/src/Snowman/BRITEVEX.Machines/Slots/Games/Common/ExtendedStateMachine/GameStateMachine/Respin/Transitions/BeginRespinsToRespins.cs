/*
 * Moves the machine from BeginRespins to Respins when the held response says the next spin is a
 * respin. Its RepostEvent override posts a new SpinEvent to the owning state machine, so the
 * respin spin is raised by the machine itself.
 */
using BRITEVEX.Machines.Networking.Model;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.Events;
using ReelsEngine.BaseGame.StateMachine.Transitions.Infra;

namespace BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.GameStateMachine.Respin.Transitions
{
    /// <summary>
    /// переход из состояния BeginRespins в состояние Respins
    /// 
    /// запускается если
    /// - спин аттрибут RESPIN = 1
    /// </summary>
    public class BeginRespinsToRespins<TResponse> : RepostResponseTransition<TResponse>
        where TResponse: SpinResponseEx
    {
        /// <inheritdoc />
        public BeginRespinsToRespins(Evtero.States.AbstractState targetState, ResponseHolder<
            TResponse> responseHolder) : base(targetState, responseHolder)
        {
        }

        /// <inheritdoc />
        protected override void RepostEvent()
        {
            StateMachine.SendEvent(new SpinEvent());
        }

        /// <inheritdoc />
        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            // Only the respin flag is checked; no feature state is consulted here.
            return re.Response.Respin.NextSpinWillBeRespin;
        }
    }
}
