/*
 * Returns random integers from one shared Random, locking each call because System.Random is not
 * thread-safe.
 */
using System;

namespace SYDENOR.Common.Utils
{
	public class RandomProvider : IRandomProvider
	{
		private readonly Random _random;

		private readonly object _lock = new object();

		public RandomProvider()
		{
			_random = new Random();
		}

		public int GetInt(int minValue, int maxValue)
		{
			lock (_lock)
			{
				// maxValue is exclusive.
				return _random.Next(minValue, maxValue);
			}
		}
	}
}
