/*
 * Event that carries one spin response into the state machine. The response is fixed when the
 * event is constructed and is read back only through Response.
 */
namespace ReelsEngine.BaseGame.StateMachine.Events
{
    using Evtero.Events;

    using ReelsEngine.BaseGame.ReelNetAPI;

    public class ResponseEvent<TResponse> : Event
        where TResponse : SpinResponse
    {
        #region Constructors and Destructors

        public ResponseEvent(TResponse response)
        {
            _response = response;
        }

        #endregion

        #region readonly

        private readonly TResponse _response;

        #endregion

        #region Public Properties

        public TResponse Response
        {
            get
            {
                return _response;
            }
        }

        #endregion
    }
}
