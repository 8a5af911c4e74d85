/*
 * Two login screen button events, one for connect and one for later, built on LoadingEventBase so
 * that each also gets a creation timestamp.
 */
using BRITEVEX.Shared.Analytics.EventStreaming.Service;

namespace BRITEVEX.Shared.Analytics.EventStreaming.Events
{
    public class ALoginScreenButtonConnectEvent : LoadingEventBase
    {
        public ALoginScreenButtonConnectEvent() : base("A_LOGIN_SCREEN_BUTTON_CONNECT")
        {

        }
    }

    public class ALoginScreenButtonLaterEvent : LoadingEventBase
    {
        public ALoginScreenButtonLaterEvent()
            : base("A_LOGIN_SCREEN_BUTTON_LATER")
        {

        }
    }



}
