/*
 * Reference-counts streams without keeping them alive: a ConditionalWeakTable holds one counter
 * per stream, AddReference increments it, and Release decrements it and disposes the stream once
 * the count reaches zero.
 */
using System.IO;
using System.Runtime.CompilerServices;

namespace Evtero.Utils
{
	public static class StreamExtensions
	{
		private sealed class Counter
		{
			public int Count;
		}

		private static readonly ConditionalWeakTable<Stream, Counter> References = new ConditionalWeakTable<Stream, Counter>();

		public static void AddReference(this Stream stream)
		{
			var counter = References.GetOrCreateValue(stream);
			lock (counter)
				counter.Count++;
		}

		public static void Release(this Stream stream)
		{
			Counter counter;
			if (!References.TryGetValue(stream, out counter))
				return;
			lock (counter)
			{
				// Release without a matching AddReference returns at once; e.g. after two
				// AddReference calls, only the second Release removes the counter and disposes the
				// stream, outside the lock.
				if (counter.Count == 0 || --counter.Count > 0)
					return;
			}
			References.Remove(stream);
			stream.Dispose();
		}
	}
}
