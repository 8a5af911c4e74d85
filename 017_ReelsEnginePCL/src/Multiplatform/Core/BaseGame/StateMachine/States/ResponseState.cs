/*
 * A state that exposes the current and previous spin responses from a holder it shares with other
 * states and transitions. Each framework hook runs first, and then the matching paramed event is
 * raised with that pair. The holder is only read here, so whatever code writes it decides what
 * these events report.
 */
using ReelsEngine.BaseGame.ReelNetAPI;
using Evtero;
using Evtero.States;

namespace ReelsEngine.BaseGame.StateMachine.States
{
    public class ResponseState<TResponse> : State, IResponseState<TResponse>
        where TResponse : SpinResponse
    {
        private readonly ResponseHolder<TResponse> _responseHolder;

        public event StateParamedAction<TResponse> ParamedEntering = (param0, param1) => { };

        public event StateParamedAction<TResponse> ParamedEntered = (param0, param1) => { };

        public event StateParamedAction<TResponse> ParamedExited = (param0, param1) => { };

        /// <summary>
        /// State receives only the parent, so Id is assigned after the base constructor runs.
        /// </summary>
        public ResponseState(State parent, FastString id, ResponseHolder<TResponse> responseHolder)
            : base(parent)
        {
            _responseHolder = responseHolder;
            Id = id;
        }

        public TResponse CurrentResponse
        {
            get
            {
                return _responseHolder.CurrentResponse;
            }
        }

        public TResponse PreviousResponse
        {
            get
            {
                return _responseHolder.PreviousResponse;
            }
        }

        protected override void OnEntered(Evtero.Events.Event e)
        {
            // The base logic runs first, so ParamedEntered handlers see the state as already
            // entered.
            base.OnEntered(e);
            ParamedEntered(CurrentResponse, PreviousResponse);
        }

        protected override void OnEntering(Evtero.Events.Event e)
        {
            base.OnEntering(e);
            ParamedEntering(CurrentResponse, PreviousResponse);
        }

        protected override void OnExit(Evtero.Events.Event e)
        {
            base.OnExit(e);
            ParamedExited(CurrentResponse, PreviousResponse);
        }

    }
}
