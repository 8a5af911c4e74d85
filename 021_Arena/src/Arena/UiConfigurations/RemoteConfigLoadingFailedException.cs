/*
 * Exception type raised when remote configuration fails to load, carrying a message and an
 * optional inner cause.
 */
using Core;

namespace BRITEVEX.Arena.UiConfigurations
{
	public class RemoteConfigLoadingFailedException : AppException
	{
		public RemoteConfigLoadingFailedException(string message):base(message){}
		public RemoteConfigLoadingFailedException(string message, System.Exception inner) : base(message,inner){}
	}
}
