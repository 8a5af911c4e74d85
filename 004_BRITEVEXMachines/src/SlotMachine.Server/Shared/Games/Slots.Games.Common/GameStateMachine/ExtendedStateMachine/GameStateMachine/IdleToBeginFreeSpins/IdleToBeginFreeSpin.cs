/*
 * Repost transition that passes only when the response's FreeSpins.IsBegin flag is set.
 * IdleToBeginFsGameStateMachine builds it with BeginFreeSpins as the target and the shared
 * ResponseHolder, and attaches it to Idle.
 */
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.Events;
using ReelsEngine.BaseGame.StateMachine.Transitions.Infra;
using Evtero.Fsm;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.GameStateMachine.IdleToBeginFreeSpins
{
    public class IdleToBeginFreeSpin<TResponse> : RepostResponseTransition<TResponse>
        where TResponse : SpinResponseEx
    {
        public IdleToBeginFreeSpin(Evtero.States.AbstractState targetState,
            ResponseHolder<TResponse> responseHolder) : base(targetState, responseHolder)
        { }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            return re.Response.FreeSpins.IsBegin;
        }
    }
}
