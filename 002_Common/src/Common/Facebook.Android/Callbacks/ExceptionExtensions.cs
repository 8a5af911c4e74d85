/*
 * Maps platform exceptions to the app's own Facebook exception types, checking the message text
 * before the exception type.
 */
using System;

using Facebook.Common.Exceptions;

using Xamarin.Facebook;

using FacebookException = Facebook.Common.Exceptions.FacebookException;

namespace Facebook.Android.Callbacks
{
	public static class ExceptionExtensions
	{
		public static FacebookException ToFacebookException(this Exception ex)
		{
			var communicationMessage = ex.Message ?? string.Empty;

			// The message checks run first, so any exception whose message contains "connection"
			// in any letter case becomes a no-internet error, even an authorization exception.
			if (string.Equals(communicationMessage, "Couldn't find the URL.", StringComparison.InvariantCultureIgnoreCase)
				|| (communicationMessage.IndexOf("ERR_NAME_NOT_RESOLVED", StringComparison.InvariantCultureIgnoreCase) != -1)
				|| communicationMessage.IndexOf("connection", StringComparison.InvariantCultureIgnoreCase) != -1)
			{
				return new FacebookNoInternetException(ex);
			}

			if (ex is FacebookAuthorizationException)
			{
				// Unlike the checks above, this match is case-sensitive.
				if (communicationMessage.IndexOf("URL", StringComparison.InvariantCulture) != -1)
				{
					return new FacebookNoInternetException(ex);
				}

				return new FacebookUnauthorizedCallException(communicationMessage);
			}

			if (ex is FacebookOperationCanceledException)
			{
				return new FacebookUserCancelledException(communicationMessage);
			}

			return new FacebookException(ex);
		}
	}
}
