/*
 * Helpers for strings: formatting with the invariant culture, escaping braces so text can be
 * passed literally as a format string, normalizing newlines, and cutting text into fixed-length
 * pieces.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Evtero.Ext
{
    public static class StringExtensions
    {
        public static string Fmt(this string format, params object[] args)
        {
            return string.Format(CultureInfo.InvariantCulture, format, args);
        }

        public static string EscapeFormattingBraces(this string text)
        {
            // Doubling each brace makes string.Format print it literally, so "{x}" becomes
            // "{{x}}". Null input comes back as null.
            return text == null ? null : text.Replace("{", "{{").Replace("}", "}}");
        }

        public static string NormalizeMultiline(this string text)
        {
            return text == null ? null : text.Replace("\\n", "\n").Replace("\r\n", "\n");
        }

        /// <summary>
        /// This is an iterator, so the length check only runs when enumeration starts, not when the
        /// method is called. The last piece may be shorter: "abcdefg" split by 3 gives "abc",
        /// "def", "g".
        /// </summary>
        public static IEnumerable<string> SplitBy(this string text, int length)
        {
            if (length <= 0)
                throw new ArgumentOutOfRangeException("length");
            if (text == null)
                yield break;
            for (var i = 0; i < text.Length; i += length)
                yield return text.Substring(i, Math.Min(length, text.Length - i));
        }
    }
}
