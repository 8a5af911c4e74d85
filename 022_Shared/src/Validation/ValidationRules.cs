/*
 * Extension checks that return true when a value passes a rule and log an error through a shared
 * logger when it fails, so callers can combine them in boolean conditions. Int, long and float
 * bounds are widened to double and passed to the two double comparisons. The null, emptiness,
 * membership and digits-only checks follow the same log-and-return pattern.
 */
using System.Collections.Generic;
using System.Linq;
using XLog;

namespace SYDENOR.Common.Validation
{
    public static class ValidationRules
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("ValidationRules");

        public static bool CheckNotNull<T>(this T obj) where T : class
        {
            var result = obj == null;
            if (result)
            {
                Log.Error($"{typeof(T).Name} is null");
            }

            return !result;
        }

        public static bool CheckIntNotLess(this int value, int minValue)
        {
            // Both operands are widened to double, so the logged message shows them as double
            // values.
            return ((double)value).CheckDoubleNotLess(minValue);
        }

        public static bool CheckLongNotLess(this long value, long minValue)
        {
            return ((double)value).CheckDoubleNotLess(minValue);
        }

        public static bool CheckFloatNotLess(this float value, float minValue)
        {
            return ((double)value).CheckDoubleNotLess(minValue);
        }

        public static bool CheckDoubleNotLess(this double value, double minValue)
        {
            // Equality passes: 5 against a minimum of 5 returns true, while 4 returns false and
            // logs. A NaN value compares false and so passes.
            var result = value < minValue;
            if (value < minValue)
            {
                Log.Error($"Value {value} less than {minValue}");
            }

            return !result;
        }

        public static bool CheckIntNotMore(this int value, int maxValue)
        {
            return ((double)value).CheckDoubleNotMore(maxValue);
        }

        public static bool CheckLongNotMore(this long value, long maxValue)
        {
            return ((double)value).CheckDoubleNotMore(maxValue);
        }

        public static bool CheckFloatNotMore(this float value, float maxValue)
        {
            return ((double)value).CheckDoubleNotMore(maxValue);
        }

        public static bool CheckDoubleNotMore(this double value, double maxValue)
        {
            // Equality passes here too. 10 against a maximum of 10 returns true, while 11 fails
            // and logs.
            var result = value > maxValue;
            if (value > maxValue)
            {
                Log.Error($"Value {value} more than {maxValue}");
            }

            return !result;
        }

        public static bool CheckIfTrue(this bool value)
        {
            if (!value)
            {
                Log.Error($"Value is not True");
            }

            return value;
        }

        public static bool CheckIfFalse(this bool value)
        {
            if (value)
            {
                Log.Error($"Value is not False");
            }

            return !value;
        }

        public static bool CheckStringNotEmpty(this string value)
        {
            // Null and "" both fail, while a string of only whitespace passes.
            var result = string.IsNullOrEmpty(value);
            if (result)
            {
                Log.Error("String is empty");
            }

            return !result;
        }

        public static bool CheckInArray<T>(this T value, IEnumerable<T> array)
        {
            // Each element's Equals is called with the value, and the scan stops at the first
            // match.
            var result = array.Any(e => e.Equals(value));
            if (!result)
            {
                Log.Error($"Value {value} not present in array");
            }

            return result;
        }

        public static bool CheckNotInArray<T>(this T value, IEnumerable<T> array)
        {
            var result = array.Any(e => e.Equals(value));
            if (result)
            {
                Log.Error($"Value {value} present in array");
            }

            return !result;
        }

        public static bool CheckStringContainsOnlyNumbers(this string value)
        {
            var result = false;
            // A null or empty string is logged by CheckStringNotEmpty and returns false without
            // running either pattern.
            if (value.CheckStringNotEmpty())
            {
                // Need just numbers, no other chars.
                var matchesNumber = new System.Text.RegularExpressions.Regex("\\d+");
                var notMatchesNotNumber = new System.Text.RegularExpressions.Regex("\\D+");
                // Passes only when at least one digit is present and no non-digit character is.
                // For example, "0123" passes while "12a" and "-5" fail. In .NET, \d also matches
                // Unicode decimal digits from other scripts, so those pass as well.
                result = matchesNumber.IsMatch(value) && !notMatchesNotNumber.IsMatch(value);
                if (!result)
                {
                    Log.Error($"String {value} not contains only numbers");
                }
            }

            return result;
        }

        public static bool CheckArrayNotEmpty<T>(this T[] array)
        {
            var result = true;
            // A null array fails in CheckNotNull, which logs the error. result then keeps its
            // initial true, so the method returns false.
            if (array.CheckNotNull())
            {
                result = array.Length == 0;
                if (result)
                {
                    Log.Error($"Collection empty");
                }
            }

            return !result;
        }
    }
}
