/*
 * Runs a spin request when this state is entered and stores the result in the response holder that
 * the response states and transitions share. The request is awaited. Only after it completes do
 * the base entered logic and ParamedEntered run, so listeners see the new response. A non-null
 * result is then posted as a ResponseEvent so that response transitions can choose the next state.
 */
using System;
using Evtero;
using Evtero.Events;
using Evtero.States;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.BaseGame.StateMachine.Events;

namespace ReelsEngine.BaseGame.StateMachine.States
{
    public class MakeRequest<TResponse> : ResponseState<TResponse>, IResponseState<TResponse>
        where TResponse : SpinResponse
    {
        private readonly ISpinRequestor<TResponse> _requestor;
        private readonly ResponseHolder<TResponse> _responseHolder;

        /// <summary>
        /// These three events hide the same-named events of ResponseState. The base hooks raise
        /// ResponseState's events and this class raises its own, so handlers added through a
        /// MakeRequest reference and through a ResponseState reference are called separately.
        /// </summary>
        public event StateParamedAction<TResponse> ParamedEntering = (param0, param1) => { };

        public event StateParamedAction<TResponse> ParamedEntered = (param0, param1) => { };

        public event StateParamedAction<TResponse> ParamedExited = (param0, param1) => { };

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

        public MakeRequest(State parent, ISpinRequestor<TResponse> requestor, ResponseHolder<TResponse> responseHolder, string id)
            : base(parent, (FastString)id, responseHolder)
        {
            _requestor = requestor;
            _responseHolder = responseHolder;
            Id = (FastString)id;
        }

        /// <summary>
        /// Because this is async void, OnEntered returns before the response arrives, so the state
        /// counts as entered while its entered notifications are still pending.
        /// </summary>
        private async void DoRequest(Event e)
        {
            TResponse sResponse = await _requestor.DoRequest();
            if (sResponse != null)
            {
                // Previous must be copied before Current is overwritten; otherwise both would end
                // up holding the new response.
                _responseHolder.PreviousResponse = _responseHolder.CurrentResponse;
                _responseHolder.CurrentResponse = sResponse;
                OpenEntered(e); //fire off the OnEntered event AFTER response decoration has been done (for convenience)
                ParamedEntered(CurrentResponse, PreviousResponse);

                StateMachine.PostEvent(new ResponseEvent<TResponse>(sResponse)); //this event should have the SpinResponse in a reusable wrapper
            }
            else
            {
                // On a null response the holder is left unchanged, no ResponseEvent is posted, and
                // listeners get the old pair, with ParamedEntered raised before the base entered
                // logic.
                ParamedEntered(CurrentResponse, PreviousResponse);
                OpenEntered(e);
            }
        }

        /// <summary>
        /// Does not call base here; the base entered logic runs later from DoRequest through
        /// OpenEntered.
        /// </summary>
        protected override void OnEntered(Event e)
        {
            DoRequest(e);
        }

        protected override void OnEntering(Event e)
        {
            base.OnEntering(e);
            ParamedEntering(CurrentResponse, PreviousResponse);
        }

        protected override void OnExit(Event e)
        {
            base.OnExit(e);
            ParamedExited(CurrentResponse, PreviousResponse);
        }

        /// <summary>
        /// Runs ResponseState.OnEntered, skipping this class's override so that no second request
        /// starts.
        /// </summary>
        private void OpenEntered(Event e)
        {
            base.OnEntered(e);
        }
    }
}
