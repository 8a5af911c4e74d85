/*
 * Reports a lost session with a message and an error code, each converted with ToString, so an int
 * code of 401 becomes "401"; null arguments leave the field null.
 */
using BRITEVEX.Shared.Analytics.EventStreaming;

using BRITEVEX.Shared.Analytics.EventStreaming.Service;
namespace BRITEVEX.Shared.Analytics.EventStreaming.Events
{
    public class SessionLostEvent : EventBase
    {
        public string message;
        public string error_code;

        public SessionLostEvent(object message, object errorCode) : base("SESSION_LOST")
        {
            this.message = message != null ? message.ToString() : null;
            this.error_code = errorCode != null ? errorCode.ToString() : null;
        }
    }
}
