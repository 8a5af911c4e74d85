/*
 * Adds a SocialErrorType to an AppException. The type is set once in the constructor and can only
 * be read afterwards.
 */
using XLog;

using SYDENOR.Common.Misc;
using SYDENOR.Common.Network;

using Evtero;
using Evtero.Events;
using Evtero.Threading;

namespace SYDENOR.Common.SocialNetwork
{
	public class SocialNetworkException : AppException
	{
		public SocialErrorType ErrorType { get; private set; }

		public SocialNetworkException(string message, System.Exception innerException, SocialErrorType errorType) : base(message, innerException)
		{
			ErrorType = errorType;
		}
	}
}
