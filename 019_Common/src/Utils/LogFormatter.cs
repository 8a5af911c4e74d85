/*
 * Wraps values in "<?" and "?>" markers for log text. It can strip the markers but keep their
 * contents, or delete each marked section entirely, looping until no opener has a closer after it.
 */
using System;
using System.Collections.Generic;

namespace SYDENOR.Common.Utils
{
	public static class LogFormatter
	{
		public const string TagOpen = "<?";
		public const string TagClose = "?>";

		public static string Escape(object obj)
		{
			return TagOpen + obj + TagClose;
		}

		public static string Unescape(string str)
		{
			Tuple<int, int> positions = GetTagPositions(str);

			while (positions != null)
			{
				// After the opener is removed, the closer sits TagOpen.Length further left, so its
				// position is adjusted first.
				str = str.Remove(positions.Item1, TagOpen.Length).Remove(positions.Item2 - TagOpen.Length, TagClose.Length);
				
				positions = GetTagPositions(str);
			}

			return str;
		}

		public static string Remove(string str)
		{
			Tuple<int, int> positions = GetTagPositions(str);

			while (positions != null)
			{
				// For "a<?x?>b", open 1 and close 4 give length 5, leaving "ab".
				int removeLength = positions.Item2 - positions.Item1 + TagClose.Length;
				str = str.Remove(positions.Item1, removeLength);

				positions = GetTagPositions(str);
			}

			return str;
		}

		private static Tuple<int, int> GetTagPositions(string str)
		{
			int tagOpenPos = str.IndexOf(TagOpen, StringComparison.Ordinal);
			if (tagOpenPos >= 0)
			{
				int tagClosePos = str.IndexOf(TagClose, tagOpenPos, StringComparison.Ordinal);
				if (tagClosePos >= 0)
					return new Tuple<int, int>(tagOpenPos, tagClosePos);
			}
			
			return null;
		}
	}
}
