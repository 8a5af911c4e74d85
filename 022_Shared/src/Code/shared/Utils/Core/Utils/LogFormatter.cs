/*
 * Marks parts of a log string with "<?" and "?>" tags, and later strips either the tags alone or
 * the tags together with the text they enclose. Each operation loops on the first "<?" and the
 * first "?>" found at or after it, until no such pair is left.
 */
using System;

namespace SYDENOR.Common.Utils
{
	public static class LogFormatter
	{
		public const string TagOpen = "<?";

		public const string TagClose = "?>";

		public static string Escape(object obj)
		{
			return "<?" + obj + "?>";
		}

		public static string Unescape(string str)
		{
			Tuple<int, int> tagPositions;
			for (tagPositions = GetTagPositions(str); tagPositions != null; tagPositions = GetTagPositions(str))
			{
				// Removing the opening tag shifts the closing tag two characters to the left,
				// hence the subtraction. Example: "a<?b?>c" has its tags at 1 and 4, which gives
				// "ab?>c" and then "abc".
				str = str.Remove(tagPositions.Item1, "<?".Length).Remove(tagPositions.Item2 - "<?".Length, "?>".Length);
			}
			return str;
		}

		public static string Remove(string str)
		{
			Tuple<int, int> tagPositions;
			for (tagPositions = GetTagPositions(str); tagPositions != null; tagPositions = GetTagPositions(str))
			{
				// Removes everything from the opening tag to the end of the closing tag: for
				// "a<?b?>c" the count is 4 - 1 + 2 = 5, leaving "ac".
				int count = tagPositions.Item2 - tagPositions.Item1 + "?>".Length;
				str = str.Remove(tagPositions.Item1, count);
			}
			return str;
		}

		private static Tuple<int, int> GetTagPositions(string str)
		{
			int firstTagPosition = str.IndexOf("<?", StringComparison.Ordinal);
			if (firstTagPosition >= 0)
			{
				int secondTagPosition = str.IndexOf("?>", firstTagPosition, StringComparison.Ordinal);
				if (secondTagPosition >= 0)
				{
					return new Tuple<int, int>(firstTagPosition, secondTagPosition);
				}
			}
			return null;
		}
	}
}
