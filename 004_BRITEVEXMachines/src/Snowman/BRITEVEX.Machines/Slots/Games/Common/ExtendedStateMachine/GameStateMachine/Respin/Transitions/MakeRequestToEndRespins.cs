/*
 * Moves MakeRequest to Stopping when the response marks the last respin, starting the path toward
 * EndOfRespins.
 */
using BRITEVEX.Machines.Networking.Model;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.Transitions.Infra;

namespace BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.GameStateMachine.Respin.Transitions
{
    /// <summary>
    /// переход из состояния MakeRequest в состояние Stopping
    /// 
    /// запускается если:
    /// - спин аттрибут LASTRESPIN = 1
    /// </summary>
    public class MakeRequestToEndRespins<TResponse> : RepostResponseTransition<TResponse>
        where TResponse: SpinResponseEx
    {
        /// <inheritdoc />
        public MakeRequestToEndRespins(Evtero.States.AbstractState targetState, 
            ResponseHolder<TResponse> responseHolder) : base(targetState, responseHolder)
        {
        }

        /// <inheritdoc />
        protected override bool ResponseEventTest(global::ReelsEngine.BaseGame.StateMachine.Events.ResponseEvent<TResponse> re)
        {
            // There is no RepostEvent override here, so the base class repost behavior applies
            // unchanged.
            return re.Response.Respin.WasLastRespin;
        }
    }
}
