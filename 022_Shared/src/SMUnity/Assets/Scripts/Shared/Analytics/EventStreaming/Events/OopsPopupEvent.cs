/*
 * Event of type OOPS_POPUP with a single message field, converted with ToString or kept null.
 */
using BRITEVEX.Shared.Analytics.EventStreaming;

using BRITEVEX.Shared.Analytics.EventStreaming.Service;
namespace BRITEVEX.Shared.Analytics.EventStreaming.Events
{
    public class OopsPopupEvent : EventBase 
    {
        public string message;

        public OopsPopupEvent(object message) : base("OOPS_POPUP") 
        {
            this.message = message != null ? message.ToString() : null;
        }
    }
}
