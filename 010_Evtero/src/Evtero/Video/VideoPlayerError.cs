using System;

namespace Evtero.Video
{
	/// <summary>Why a native video player failed: the player's message and, when there is one, the exception beneath it.</summary>
	public sealed class VideoPlayerError
	{
		public VideoPlayerError(string message, Exception exception = null)
		{
			Message = string.IsNullOrEmpty(message) ? (exception != null ? exception.Message : "Unknown video player error") : message;
			Exception = exception;
		}

		public string Message { get; private set; }

		public Exception Exception { get; private set; }

		public override string ToString()
		{
			return Message;
		}
	}
}
