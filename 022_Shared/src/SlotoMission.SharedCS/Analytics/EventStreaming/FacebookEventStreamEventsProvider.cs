/*
 * Creates Facebook login events for three stages of the login screen: started, success and
 * decline. Each method passes a fixed stage string, the caller's source, and the Facebook API
 * value from the injected IFacebook to the same factory call. All three use the same constant "0"
 * argument. Only the success event also carries the granted permissions.
 */
using EventStreaming;
using Facebook.Common;
using BRITEVEX.Analytics.EventStreaming.Events;

namespace BRITEVEX.Analytics.EventStreaming
{
    public class FacebookEventStreamEventsProvider : IEventStreamSocialEventsProvider
    {
        private readonly IFacebook _facebook;
		public FacebookEventStreamEventsProvider(IFacebook facebook)
        {
            _facebook = facebook;
        }

        public EventStreamEvent CreateLoginScreenProcessStartedEvent(string source)
        {
            return ES.FacebookLoginEvent(
				"LOGIN_SCREEN_PROCESS_STARTED",
				source,
                string.Empty,
                string.Empty,
                "0",
                _facebook.Api
            );
        }

        public EventStreamEvent CreateLoginScreenSuccessEvent(string source)
        {
            // Permissions are joined with commas, so ["email","public_profile"] becomes
            // "email,public_profile"; with none granted this is empty.
            string perm_string = string.Join(",", _facebook.GrantedPermissions);
            return ES.FacebookLoginEvent(
				"LOGIN_SCREEN_SUCCESS",
				source,
                perm_string,
                string.Empty,
                "0",
                _facebook.Api
            );            
        }

        public EventStreamEvent CreateLoginScreenDeclineEvent(string source)
        {
            return ES.FacebookLoginEvent(
				"LOGIN_SCREEN_DECLINE",
				source,
                string.Empty,
                string.Empty,
                "0",
                _facebook.Api
            );
        }
    }
}
