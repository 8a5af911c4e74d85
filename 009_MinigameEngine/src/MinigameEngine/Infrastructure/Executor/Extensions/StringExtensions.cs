/*
 * Helpers that detect, extract and build a single `{name}` placeholder, always using the first `{`
 * and the first `}`.
 */
using System;

namespace MinigameEngine.Infrastructure.Executor.Extensions
{
    public static class StringExtensions
    {
        public static bool ContainsCurlyBraces(this string expression)
        {
            // Only the first brace of each kind counts: in `a}{b}` the first `}` precedes the
            // first `{`, so this returns false.
            return expression.Contains("{")
                && expression.Contains("}")
                && expression.IndexOf('{') < expression.IndexOf('}');
        }

        public static string GetStringBetweenCurlyBraces(this string expression)
        {
            var startIndex = expression.IndexOf('{');
            var endIndex = expression.IndexOf('}');

            if (startIndex < 0 || endIndex < 0 || endIndex < startIndex)
            {
                return string.Empty;
            }

            // For `x{id}y`, start is 1 and end is 4, giving `Substring(2, 2)`, which is `id`.
            return expression.Substring(startIndex + 1, endIndex - startIndex - 1);
        }

        public static string WrappedWithCurlyBraces(this string expression)
        {
            return String.Format("{{{0}}}", expression);
        }

        public static bool JustParameterInCurlyBraces(this string expression)
        {
            // The string must be non-empty; only its two ends are checked, so `{a} {b}` also
            // passes.
            return expression[0] == '{' && expression[expression.Length - 1] == '}';
        }
    }
}
