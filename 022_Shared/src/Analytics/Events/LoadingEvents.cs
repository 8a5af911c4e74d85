/*
 * Factory of loading stage analytics events. Each method passes one fixed stage tag to
 * ES.LoadingEvent, covering the login screen, login success or failure, and taps on the login
 * screen buttons. DynamicConfigLoadedEvent instead maps a flag to a source string for
 * ES.DynamicConfigLoadedEvent.
 */
using EventStreaming;
using BRITEVEX.Analytics.EventStreaming.Events;

namespace BRITEVEX.Shared.Analytics.Events
{
	public static class LoadingEvents
	{
		public static EventStreamEvent LoginScreenEvent()
		{
			return ES.LoadingEvent("LOGIN_SCREEN");
		}

		public static EventStreamEvent LoginFbEvent()
		{
			return ES.LoadingEvent("LOGIN_FB");
		}

		public static EventStreamEvent LoginSucceededEvent()
		{
			return ES.LoadingEvent("LOGIN_SUCCEEDED");
		}

		public static EventStreamEvent LoginFailedEvent()
		{
			return ES.LoadingEvent("LOGIN_FAILED");
		}

		/// <summary>
		/// From here each login screen button has its own tag, so adding a button means adding a
		/// method with a new tag.
		/// </summary>
		public static EventStreamEvent ALoginScreenButtonConnectEvent()
		{
			return ES.LoadingEvent("A_LOGIN_SCREEN_BUTTON_CONNECT");
		}

		public static EventStreamEvent ALoginScreenButtonLaterEvent()
		{
			return ES.LoadingEvent("A_LOGIN_SCREEN_BUTTON_LATER");
		}

		public static EventStreamEvent ALoginScreenButtonFacebookEvent()
		{
			return ES.LoadingEvent("A_LOGIN_SCREEN_BUTTON_FACEBOOK");
		}

		public static EventStreamEvent ALoginScreenButtonOneConnectEvent()
		{
			return ES.LoadingEvent("A_LOGIN_SCREEN_BUTTON_ONECONNECT");
		}

		public static EventStreamEvent ALoginScreenButtonMailruEvent()
		{
			return ES.LoadingEvent("A_LOGIN_SCREEN_BUTTON_MAILRU");
		}

		public static EventStreamEvent ALoginScreenButtonOdnoklassnikiEvent()
		{
			return ES.LoadingEvent("A_LOGIN_SCREEN_BUTTON_ODNOKLASSNIKI");
		}

		public static EventStreamEvent ALoginScreenButtonVkontakteEvent()
		{
			return ES.LoadingEvent("A_LOGIN_SCREEN_BUTTON_VKONTAKTE");
		}

		public static EventStreamEvent DynamicConfigLoadedEvent(bool isLocal)
		{
			// Only two values can be sent: true gives "local" and false gives "server".
			return ES.DynamicConfigLoadedEvent((!isLocal) ? "server" : "local");
		}
	}
}
