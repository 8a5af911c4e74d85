/*
 * Converts SDK exceptions into app exceptions. Dialog errors get a code check, cancellations
 * become user-cancelled, and everything else goes through the general exception mapping.
 */
using System;

using Facebook.Android.Callbacks;
using Facebook.Common.Exceptions;

using Xamarin.Facebook;

namespace Facebook.Android
{
	internal class FacebookErrorHandler
	{
		internal static Exception ProcessException(Xamarin.Facebook.FacebookException error)
		{
			if (error is FacebookDialogException)
			{
				return HandleDialog(error as FacebookDialogException);
			}

			if (error is FacebookOperationCanceledException)
			{
				return new FacebookUserCancelledException("Cancelled Facebook dialog");
			}

			return error.GetExceptionFromException();
		}

		private static Exception HandleDialog(FacebookDialogException error)
		{
			int errorCode = error.ErrorCode;
			switch (errorCode)
			{
				// Only code -2 is handled here; other dialog codes fall through to the general
				// mapping.
				case -2:
					return new FacebookNoInternetException(error);
			}

			return error.GetExceptionFromException();
		}
	}
}
