/*
 * Runs an action on each item of a sequence, optionally with a zero-based index, and returns the
 * same sequence for chaining. Enumeration happens at once, not lazily.
 */
using System;
using System.Collections.Generic;

namespace SYDENOR.Common.Utils
{
	public static class EnumerableExtensions
	{
		public static IEnumerable<T> Each<T>(this IEnumerable<T> list, Action<T> func)
		{
			// A null action returns the list unchanged, even when the list is null. A null list
			// with an action returns null.
			if (func == null)
			{
				return list;
			}
			if (list == null)
			{
				return null;
			}
			foreach (T item in list)
			{
				func(item);
			}
			return list;
		}

		public static IEnumerable<T> Each<T>(this IEnumerable<T> list, Action<T, int> func)
		{
			if (func == null)
			{
				return list;
			}
			if (list == null)
			{
				return null;
			}
			int index = 0;
			foreach (T item in list)
			{
				func(item, index);
				index++;
			}
			return list;
		}
	}
}
