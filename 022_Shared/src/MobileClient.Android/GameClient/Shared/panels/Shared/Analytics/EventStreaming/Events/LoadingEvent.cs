/*
 * Defines loading-progress events that each carry a fixed action name and a client timestamp taken
 * when the event object is built. LaunchedEvent also sets Percent, and AdxCsRecvdEvent carries one
 * extra string value.
 */
using System;
using Evtero.Ext;
using BRITEVEX.Shared.Analytics.EventStreaming.Service;

namespace BRITEVEX.Shared.Analytics.EventStreaming.Events
{
    public abstract class LoadingEventBase : LoadingEvent
    {
        public readonly long client_time;  

        protected LoadingEventBase(string action) : base(action) {
            // The value is stamped once in the constructor from local time, so it records when the
            // object was created rather than any later moment.
            client_time = DateTime.Now.ToUnixTime();
        }
    }

    public class LaunchedEvent : LoadingEventBase
    {        
		public LaunchedEvent() : base("LAUNCHED") {
			// Only this subclass assigns Percent; the other loading events keep whatever
			// LoadingEvent leaves there.
			Percent = 100000000;
		} 
    }

    public class LoginScreenEvent : LoadingEventBase
    {        
		public LoginScreenEvent() : base("LOGIN_SCREEN") {
		} 
    }

    public class LoginFbEvent : LoadingEventBase
    {        
		public LoginFbEvent() : base("LOGIN_FB") {
		} 
    }

    public class LoginSucceededEvent : LoadingEventBase
    {
		public LoginSucceededEvent() : base("LOGIN_SUCCEEDED") {
		} 
    }

    public class LoginFailedEvent : LoadingEventBase
    {
		public LoginFailedEvent() : base("LOGIN_FAILED") {
		} 
    }

    public class LobbyLoadedEvent : LoadingEventBase
    {
		public LobbyLoadedEvent() : base("LOBBY_LOADED") {
			
		} 
    }

    public class AdxCsRecvdEvent : LoadingEventBase
    {
        public readonly string runtime_adx_cs;
        public AdxCsRecvdEvent(string runtimeAdxCs) : base("ADX_CS_RECVD")
        {
            runtime_adx_cs = runtimeAdxCs;
        }
    }

}
