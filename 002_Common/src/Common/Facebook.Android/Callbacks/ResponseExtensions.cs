/*
 * Translates Facebook SDK errors into the app's exception types. A response defers to its error,
 * an error is classified by code and category in a fixed order, and an SDK exception is unwrapped
 * to its request error when it carries one.
 */
using System;

using Facebook.Android;
using Facebook.Common.Exceptions;

using Newtonsoft.Json;
using Xamarin.Facebook;
using Xamarin.Facebook.Model;
using static Xamarin.Facebook.Request;

using FacebookException = Facebook.Common.Exceptions.FacebookException;

namespace Facebook.Android.Callbacks
{
	public static class ResponseExtensions
	{
		/// <summary>
		/// Returns null for a successful response, and the callbacks use that as the signal to
		/// complete their task rather than fault it.
		/// </summary>
		public static Exception GetExceptionFromResponse(this Response response, params string[] permissions)
		{
			if (response.Error != null)
			{
				return response.Error.GetExceptionFromError(permissions);
			}

			return null;
		}

		public static Exception GetExceptionFromError(this FacebookRequestError error, params string[] permissions)
		{
			// The checks run in order, so the cancel code wins over any category. Code 190 is
			// checked only after the client, bad-request and permission categories.
			FacebookRequestError.Category category = error.GetCategory();

			if (error.ErrorCode == 4201) // 4201 == Canceled
			{
				return new FacebookUserCancelledException(error.ErrorMessage);
			}

			if (category == FacebookRequestError.Category.Client || category == FacebookRequestError.Category.BadRequest)
			{
				return new FacebookNoInternetException("TODO:");
			}

			if (category == FacebookRequestError.Category.Permission)
			{
				// The permissions given here are the ones the caller requested, not ones read from
				// the error.
				return new FacebookNoPermissionException(permissions);
			}

			if (category == FacebookRequestError.Category.AuthenticationRetry
				|| category == FacebookRequestError.Category.AuthenticationReopenSession
				|| error.ErrorCode == 190)
			{
				return new FacebookUnauthorizedCallException();
			}

			return new FacebookException(error.ErrorMessage);
		}

		public static Exception GetExceptionFromException(this Exception exception)
		{
			if (exception == null)
				return null;

			if (exception is Xamarin.Facebook.FacebookOperationCanceledException)
			{
				return new FacebookUserCancelledException("Cancelled");
			}
			
			var facebookServiceException = exception as FacebookServiceException;
			if (facebookServiceException != null)
			{
				var facebookException = facebookServiceException.RequestError.GetExceptionFromError();
				if (facebookException != null)
				{
					return facebookException;
				}
			}

			return new FacebookException(exception);
		}
	}
}
