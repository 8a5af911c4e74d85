/*
 * Turns integers into strings, handing back shared prebuilt strings for 0 to 99 instead of
 * creating new ones; byte and int values are widened to long first.
 */
using System.Linq;

namespace SYDENOR.Common.Utils
{
	public static class IntToStringExtensions
	{
		private static readonly string[] Cache;

		static IntToStringExtensions()
		{
			Cache = Enumerable.Range(0, 100).Select((int i) => i.ToString()).ToArray();
		}

		public static string ToStringFast(this byte value)
		{
			return ((long)value).ToStringFast();
		}

		public static string ToStringFast(this int value)
		{
			return ((long)value).ToStringFast();
		}

		public static string ToStringFast(this long value)
		{
			// Negative values and values of 100 or more fall back to long.ToString().
			if (0L <= value && value < Cache.Length)
			{
				return Cache[value];
			}
			return value.ToString();
		}
	}
}
