/*
 * Converts a DateTime to the span elapsed since the Unix epoch, and tests whether a time is
 * already past the current UTC time.
 */
using System;

namespace SYDENOR.Common.Utils
{
	public static class DateTimeExtensions
	{
		public static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		public static TimeSpan ToUnixTime(this DateTime value)
		{
			return value - UnixEpoch;
		}

		public static bool IsExpired(this DateTime value)
		{
			return value - DateTime.UtcNow < TimeSpan.Zero;
		}
	}
}
