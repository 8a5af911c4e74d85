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
    class GiftSpinToRespin<TResponse> : AbstractTransition, IResponseTransition<TResponse> where TResponse : SpinResponse
    {
        private readonly ResponseHolder<TResponse> responseHolder;

        public GiftSpinToRespin(AbstractState targetState, ResponseHolder<TResponse> responseHolder)
        {
            this.responseHolder = responseHolder;
            TargetState = targetState;
        }

        protected override bool EventTest(Evtero.Events.Event e)
        {
            return e is SpinEvent && CurrentResponse.WinLines.Count > 0 && PreviousResponse != null && PreviousResponse.FreeSpins.Count > 0 && PreviousResponse.FreeSpins.IsGift;
        }

        public TResponse CurrentResponse { get { return responseHolder.CurrentResponse; } }
        public TResponse PreviousResponse { get { return responseHolder.PreviousResponse; } }
    }
}
