/*
 * Draws a random integer in [0, maxValue) other than exceptValue, drawing again until the result
 * differs.
 */
using System;

namespace SYDENOR.Common.Utils
{
	public static class RandomizationUtilities
	{
		public static int NextExceptOf(this Random random, int maxValue, int exceptValue)
		{
			// A maxValue of 1 or less leaves 0 as the only possible draw, so it is rejected.
			if (maxValue <= 1)
			{
				throw new InvalidOperationException("Max value should be more than 1");
			}
			int value = random.Next(maxValue);
			if (value != exceptValue)
			{
				return value;
			}
			return random.NextExceptOf(maxValue, exceptValue);
		}
	}
}
