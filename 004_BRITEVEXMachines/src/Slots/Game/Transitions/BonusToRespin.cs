using Evtero.States;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.Events;
using ReelsEngine.BaseGame.StateMachine.Transitions.Infra;

namespace BRITEVEX.Machines.Slots.FreeFallSlot.Transitions
{
    /// <summary>
    /// Респин все равно будет, анимации с сервера прилетают только два раза. 
    /// После спина и после бонуса.
    /// Дополнительное условие, что респин идет при условии сначала подготовки сохраненного бонуса препином, а потом запуск как с сервера.
    /// </summary>
    public class BonusToRespin<TResponse> : ResponseTransition<TResponse> where TResponse : SpinResponse
    {
        public BonusToRespin(AbstractState targetState, ResponseHolder<TResponse> responseHolder) : base(targetState, responseHolder)
        {
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            return true;
        }        
    }
}
