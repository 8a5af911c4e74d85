/*
 * Rotates through ten StringBuilders of capacity 1000, made once, and clears each before handing
 * it out, so a caller's builder is cleared and reused by the tenth Get after it.
 */
using System.Text;
using System.Threading;

namespace BRITEVEX.Shared
{
	public static class StaticStringBuilderPool
	{
		private const int BuildersCount = 10;
		private const int BuilderLength = 1000;

		private static readonly StringBuilder[] Builders;
		private static int _index;

		static StaticStringBuilderPool() {
			_index = -1;
			Builders = new StringBuilder[BuildersCount];
			for (int i = 0; i < BuildersCount; i++) {
				Builders[i] = new StringBuilder(BuilderLength);
			}
		}

		public static StringBuilder Get() {
			int interlocked = Interlocked.Increment(ref _index);
			// The uint cast keeps the slot non-negative once the counter wraps: int.MinValue
			// becomes 2147483648, giving slot 8.
			StringBuilder stringBuilder = Builders[(uint)interlocked % BuildersCount];
			stringBuilder.Clear();
			return stringBuilder;
		}
	}
}
