/*
 * Carries a video player error message, falling back to the exception's message and then to a
 * fixed text when none is given.
 */
using System;

namespace Evtero.Video
{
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
