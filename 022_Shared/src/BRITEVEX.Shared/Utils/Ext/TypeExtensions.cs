/*
 * Static extension helpers for the UI layer. They cover tolerance-based number comparison,
 * line-break handling, converting a multiplier to a percentage, looking up runtime methods by
 * reflection, enabling and wiring widget-button arrays, joining query strings, formatting numbers,
 * parsing hex colours and disposing values in bulk. The comparison helpers build on
 * IsInsignificant. The long overloads widen to double. The shorthand formatters share the 10^12,
 * 10^9, 10^6 and 10^3 thresholds through GetShortenSuffix and GetShortenBase. The only state is
 * the two marker characters used by the line-through formatters.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Evtero;
using Evtero.Ext;
using Evtero.Scene.V3.Animations;
using Evtero.Scene.V3.Widgets;
using Evtero.Scene.V3;
using Evtero.Events;
using Evtero.Animations;
using Math = System.Math;
using SYDENOR.Common.UI.Controls.V3;
using System.Globalization;
using Core.Utils;

namespace SYDENOR.Common.Utils
{
    public static class TypeExtensions
    {
        /// <summary>
        /// Marker appended after every digit by the line-through number formatter, and after every
        /// character of any kind by ToCrossedLine.
        /// </summary>
        private const char DigitLineThrough = 'ߕ';
        /// <summary>
        /// Marker appended after each non-digit character, such as group separators, by
        /// ToCommaSeparatedLineThroughStringWithFractional.
        /// </summary>
        private const char NonDigitLineThrough = 'ߜ';

        /// <summary>
        /// Compares the absolute difference with the tolerance, so with the default 1.00 and 1.009
        /// are equal but 1.00 and 1.01 are not, because the bound is strict.
        /// </summary>
        public static bool IsEqual(this double value, double with, double tolerance = 0.01)
        {
            return Math.Abs(value - with).IsInsignificant(tolerance);
        }

        /// <summary>
        /// The int operand is promoted to float before the subtraction, so 2.005f counts as equal
        /// to 2 under the default tolerance.
        /// </summary>
        public static bool IsEqual(this float value, int with, float tolerance = 0.01f)
        {
            return Math.Abs(value - with).IsInsignificant(tolerance);
        }

        public static bool IsEqual(this float value, float with, float tolerance = 0.01f)
        {
            return Math.Abs(value - with).IsInsignificant(tolerance);
        }

        /// <summary>
        /// Strict less-than: a value whose magnitude exactly equals the tolerance counts as
        /// significant.
        /// </summary>
        public static bool IsInsignificant(this double value, double tolerance = 0.01)
        {
            return Math.Abs(value) < tolerance;
        }

        public static bool IsInsignificant(this float value, float tolerance = 0.01f)
        {
            return Math.Abs(value) < tolerance;
        }

        /// <summary>
        /// The tolerance band is measured around zero, not around than. With than = 5, the value
        /// 5.0 is not more but 5.0001 is. With than = 0, the value 0.005 is rejected while 0.02
        /// passes.
        /// </summary>
        public static bool IsSignificantAndMore(this double value, double than = 0.0f, double tolerance = 0.01)
        {
            return value.IsInsignificant(tolerance) == false && value > than;
        }

        /// <summary>
        /// Mirror of IsSignificantAndMore: a value inside the band around zero is rejected even
        /// when it is below than, so -0.005 is not less than 0.
        /// </summary>
        public static bool IsSignificantAndLess(this double value, double than = 0.0f, double tolerance = 0.01)
        {
            return value.IsInsignificant(tolerance) == false && value < than;
        }

        /// <summary>
        /// Uses the current culture's casing rules. A null s1 throws on the instance call, while a
        /// null s2 simply gives false.
        /// </summary>
        public static bool EqualIgnoringCase(this string s1, string s2)
        {
            return s1.Equals(s2, StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// Each entry of Constants.LINE_BREAK_LIST becomes a space, then one pass collapses double
        /// spaces into single ones. A run of three spaces still leaves two.
        /// </summary>
        public static string ReplaceLineBreakWithSpace(this string s)
        {
            var result = s;

            foreach (var _ in Constants.LINE_BREAK_LIST)
            {
                result = result.Replace(_, " ");
            }

            return result.Replace("  ", " ");
        }

        /// <summary>
        /// Empty segments are kept, so two consecutive breaks produce an empty string between them.
        /// </summary>
        public static string[] SplitByLineBreak(this string s)
        {
            return s.Split(Constants.LINE_BREAK_LIST, StringSplitOptions.None);
        }

        /// <summary>
        /// Turns a multiplier into a whole percentage change: 1.25 gives 25, 0.9 gives -10 and 1.0
        /// gives 0. Exact halves follow Math.Round's default to-even rounding, so 1.125 gives 12.
        /// </summary>
        public static int GetPercentage(this double multiplier)
        {
            return (int) Math.Round((multiplier - 1.0f) * 100.0f);
        }

        public static int GetPercentage(this float multiplier)
        {
            return ((double) multiplier).GetPercentage();
        }

        /// <summary>
        /// Returns the first method from GetRuntimeMethods whose name matches and whose parameter
        /// count and types match position by position, or null if none does. A position matches
        /// when the types are identical, or when the parameter is a constructed generic type and
        /// the requested type is its open definition. For example, typeof(List&lt;&gt;) matches a
        /// List&lt;int&gt; parameter.
        /// </summary>
        public static MethodInfo GetRuntimeMethodExt(this Type type, string name, params Type[] types)
        {
            var info = type.GetRuntimeMethods()
                .Where(m => m.Name.Equals(name))
                .Select(m => new {m, parameterTypes = m.GetParameters().Select(p => p.ParameterType).ToArray()})
                .Where(a => a.parameterTypes.Length == types.Length)
                .Select(a => new {a, pairs = a.parameterTypes.Zip(types, (b, e) => new {b, e})})
                .Where(a => a.pairs.All(x => x.b == (Object) x.e ||
                                             (x.b.GetTypeInfo().IsGenericType &&
                                              x.e.GetTypeInfo().IsGenericTypeDefinition &&
                                              (Object) x.b.GetGenericTypeDefinition() == (Object) x.e)))
                .Select(a => a.a.m)
                .FirstOrDefault();
            return info;
        }

        /// <summary>
        /// Bridges to TypeInfo.IsAssignableFrom: true when a value of type from can be stored in a
        /// variable of type _this.
        /// </summary>
        public static bool IsAssignableFrom(this Type _this, Type from)
        {
            return _this.GetTypeInfo().IsAssignableFrom(from.GetTypeInfo());
        }

        /// <summary>
        /// Sets Disabled to the inverse of isTouchable on every button, or only on the indices for
        /// which conditionFunc returns true. For example, isTouchable false with i =&gt; i &gt; 0
        /// disables every button except the first.
        /// </summary>
        public static void SetButtonsTouchability(this WidgetNode[] buttons, bool isTouchable, Func<int, bool> conditionFunc = null)
        {
            for (var i = 0; i < buttons.Length; i++)
            {
                if (conditionFunc == null || conditionFunc(i) == true)
                {
                    buttons[i].Disabled = isTouchable == false;
                }
            }
        }

        /// <summary>
        /// Adds the same delegate to each button's TouchEvent; to remove it later, pass that same
        /// delegate instance to UnsubscribeAllButtonOnClick.
        /// </summary>
        public static void SubscribeAllButtonsOnClick(this WidgetNode[] buttons, Action<WidgetNode, AbstractTouchEvent> touchEventAction)
        {
            if (touchEventAction == null)
            {
                throw new ArgumentNullException("Parameter 'touchEventAction' can't be null");
            }
            for (var i = 0; i < buttons.Length; i++)
            {
                buttons[i].TouchEvent += touchEventAction;
            }
        }

        public static void UnsubscribeAllButtonOnClick(this WidgetNode[] buttons, Action<WidgetNode, AbstractTouchEvent> touchEventAction)
        {
            if (touchEventAction == null)
            {
                throw new ArgumentNullException("Parameter 'touchEventAction' can't be null");
            }
            for (var i = 0; i < buttons.Length; i++)
            {
                buttons[i].TouchEvent -= touchEventAction;
            }
        }

        /// <summary>
        /// Joins key=value pairs with '&amp;' in the dictionary's enumeration order, so {a:1, b:2}
        /// gives "a=1&amp;b=2". Keys and values are inserted exactly as given, and null or empty
        /// input yields an empty string.
        /// </summary>
        public static string ToQueryString(this Dictionary<string, string> data)
        {
            if (data == null || data.Count == 0)
            {
                return string.Empty;
            }

            return string.Join("&", data.Select(item =>
            {
                return item.Key + "=" + item.Value;
            }));
        }

        /// <summary>
        /// Widens to double and delegates to the double overload.
        /// </summary>
        public static string ToCommaSeparatedLineThroughStringWithFractional(this long value)
        {
            return ((double)value).ToCommaSeparatedLineThroughStringWithFractional();
        }

        /// <summary>
        /// Formats the value with ToCommaSeparatedStringWithFractional, then inserts a marker after
        /// every character: the digit marker after digits and the other marker after separators.
        /// The result is therefore exactly twice as long as the formatted text.
        /// </summary>
        public static string ToCommaSeparatedLineThroughStringWithFractional(this double value)
        {
            var text = value.ToCommaSeparatedStringWithFractional();
            var textBuilder = new StringBuilder();

            foreach (var character in text)
            {
                textBuilder.Append(character);

                if (char.IsDigit(character))
                {
                    textBuilder.Append(DigitLineThrough);
                }
                else
                {
                    textBuilder.Append(NonDigitLineThrough);
                }
            }
            return textBuilder.ToString();
        }

        /// <summary>
        /// Inserts a comma every sectionsLength characters, counted from the right of the part
        /// before the first '.', then reattaches the fractional part. For example, "1234567.89"
        /// gives "1,234,567.89".
        /// </summary>
        public static string ToCommaSeparatedLine(this string value, int sectionsLength = 3)
        {
            var stringValue = value;

            var suffix = string.Empty;

            if (value.Contains('.'))
            {
                var valueArray = value.Split('.');
                stringValue = valueArray[0];
                // Only the segment between the first and second dot becomes the suffix, and a
                // trailing dot as in "1234." yields no suffix.
                suffix = string.IsNullOrEmpty(valueArray[1]) ? string.Empty : "." + valueArray[1];
            }

            // Returns the input unchanged when the integer part already fits in one section, or
            // when the section length is below 1.
            if (string.IsNullOrEmpty(stringValue) || stringValue.Length <= sectionsLength || sectionsLength < 1)
                return value;

            // The starting index is offset so the first group holds the leftover digits. For 7
            // digits in groups of 3, emptyPlaces is 1 and index starts at 2, so a comma follows
            // the first digit.
            var emptyPlaces = stringValue.Length % sectionsLength;
            var index = emptyPlaces == 0 ? 0 : sectionsLength - emptyPlaces;
            var separatedStringBuilder = new StringBuilder();

            foreach (var item in stringValue)
            {
                // Any other character, for example a minus sign, aborts and returns the original
                // string.
                if (char.IsDigit(item) == false && item != '.')
                {
                    return value;
                }

                index++;
                separatedStringBuilder.Append(item);
                if (index == sectionsLength)
                {
                    index = 0;
                    separatedStringBuilder.Append(",");
                }
            }

            // Trim removes the comma appended after the final full group.
            return separatedStringBuilder.ToString().Trim(',') + suffix;
        }

        /// <summary>
        /// Appends the digit marker after every character, digits and non-digits alike, unlike the
        /// number formatter, which picks the marker by character kind.
        /// </summary>
        public static string ToCrossedLine(this string value)
        {
            var textBuilder = new StringBuilder();
            foreach (var character in value)
            {
                textBuilder.Append(character);
                textBuilder.Append(DigitLineThrough);
            }
            return textBuilder.ToString();
        }

        /// <summary>
        /// Keeps at most one decimal and always truncates. GetShortenBase floors to digitsAfterComa
        /// decimals in the suffix's unit, then only the first decimal survives. For example,
        /// 1,580,000 becomes 1.58 millions, giving "1.5M", and 1,049 becomes 1.049 thousands, whose
        /// first decimal is 0, giving "1K".
        /// </summary>
        public static string ToShorthandStringWithSmallestFractional(this double number, int startAt = 4, int digitsAfterComa = 3)
        {
            var suffix = GetShortenSuffix(number);
            var shortenNumber = GetShortenBase(number, digitsAfterComa);
            var firstFractionalDigit = (int) Math.Floor((shortenNumber - Math.Floor(shortenNumber)) * 10.0);

            if (firstFractionalDigit == 0)
            {
                return Math.Floor(shortenNumber).ToString("0") + suffix;
            }

            return Math.Floor(shortenNumber).ToString("0") + "." + firstFractionalDigit.ToString("#") + suffix;
        }

        /// <summary>
        /// Truncating variant: the scaled value is floored.
        /// </summary>
        public static string ToShorthandStringWithFractional(this double number, int startAt = 4, int digitsAfterComa = 3)
        {
            return ToShorthandStringWithFractionalInternal(number, startAt, digitsAfterComa, false);
        }

        /// <summary>
        /// Variant that rounds the scaled value up, so 12,345,678 gives "12.346M" instead of
        /// "12.345M".
        /// </summary>
        public static string ToCeilingShorthandStringWithFractional(this double number, int startAt = 4, int digitsAfterComa = 3)
        {
            return ToShorthandStringWithFractionalInternal(number, startAt, digitsAfterComa, true);
        }

        /// <summary>
        /// Chooses the largest suffix whose threshold the number reaches. K applies only from
        /// 10^startAt, so with the default 9,999 stays unsuffixed. The value is scaled so
        /// digitsAfterComa decimals move into the integer part, rounded down or up, then scaled
        /// back. For example, 12,345,678 becomes 12345.678, is floored to 12345, divided by 1000 to
        /// 12.345, and formatted "12.345M". Negative numbers always take the unscaled branch.
        /// </summary>
        private static string ToShorthandStringWithFractionalInternal(this double number, int startAt = 4, int digitsAfterComa = 3, bool isCeiling = false)
        {
            var resultString = string.Empty;
            double roundedNumber;

            if (number >= Math.Pow(10, 12))
            {
                resultString = "T";
                roundedNumber = number / Math.Pow(10, 12 - digitsAfterComa);
            }
            else if (number >= Math.Pow(10, 9))
            {
                resultString = "B";
                roundedNumber = number / Math.Pow(10, 9 - digitsAfterComa);
            }
            else if (number >= Math.Pow(10, 6))
            {
                resultString = "M";
                roundedNumber = number / Math.Pow(10, 6 - digitsAfterComa);
            }
            else if (number >= Math.Pow(10, startAt))
            {
                resultString = "K";
                roundedNumber = number / Math.Pow(10, 3 - digitsAfterComa);
            }
            else
            {
                roundedNumber = number;
                digitsAfterComa = 0;
            }

            // In the unscaled branch digitsAfterComa is 0, so dividing by 10^0 leaves the floored
            // or ceiled integer.
            roundedNumber = isCeiling == true ? Math.Ceiling(roundedNumber) / Math.Pow(10, digitsAfterComa) : Math.Floor(roundedNumber) / Math.Pow(10, digitsAfterComa);

            return roundedNumber.ToString("#,0." + new string('#', digitsAfterComa), CultureInfo.InvariantCulture) + resultString;
        }

        /// <summary>
        /// Uses the same thresholds as GetShortenBase, so the suffix and the scaled value always
        /// refer to the same unit.
        /// </summary>
        private static string GetShortenSuffix(double number)
        {
            if (number >= Math.Pow(10, 12))
            {
                return "T";
            }
            else if (number >= Math.Pow(10, 9))
            {
                return "B";
            }
            else if (number >= Math.Pow(10, 6))
            {
                return "M";
            }
            else if (number >= Math.Pow(10, 3))
            {
                return "K";
            }

            return string.Empty;
        }

        /// <summary>
        /// Floors to digitsAfterComa decimals in the unit of the matching suffix; below 1,000 it
        /// floors to an integer.
        /// </summary>
        private static double GetShortenBase(double number, int digitsAfterComa)
        {
            double flooredNumber;
            if (number >= Math.Pow(10, 12))
            {
                flooredNumber = number / Math.Pow(10, 12 - digitsAfterComa);
            }
            else if (number >= Math.Pow(10, 9))
            {
                flooredNumber = number / Math.Pow(10, 9 - digitsAfterComa);
            }
            else if (number >= Math.Pow(10, 6))
            {
                flooredNumber = number / Math.Pow(10, 6 - digitsAfterComa);
            }
            else if (number >= Math.Pow(10, 3))
            {
                flooredNumber = number / Math.Pow(10, 3 - digitsAfterComa);
            }
            else
            {
                flooredNumber = number;
                digitsAfterComa = 0;
            }

            return Math.Floor(flooredNumber) / Math.Pow(10, digitsAfterComa);

        }

        /// <summary>
        /// Parses "#RRGGBB" or the short form "#RGB", where each short digit is doubled, so "#f80"
        /// reads as ff, 88, 00. Channels become 0–1 floats and alpha is always 1. Null, empty or
        /// text not starting with '#' gives transparent, other lengths give opaque black, and
        /// non-hex digits make int.Parse throw.
        /// </summary>
        public static Color ToColor(this string colorString)
        {
            if (string.IsNullOrEmpty(colorString)
                || colorString.StartsWith("#", StringComparison.Ordinal) == false)
            {
                return Color.Transparent;
            }

            int r = 0, g = 0, b = 0;
            if (colorString.Length == 7)
            {
                // #RRGGBB
                r = int.Parse(colorString.Substring(1, 2), System.Globalization.NumberStyles.HexNumber);
                g = int.Parse(colorString.Substring(3, 2), System.Globalization.NumberStyles.HexNumber);
                b = int.Parse(colorString.Substring(5, 2), System.Globalization.NumberStyles.HexNumber);
            }
            else if (colorString.Length == 4)
            {
                // #RGB -> #RRGGBB
                r = int.Parse((colorString[1].ToString() + colorString[1]).ToString(), System.Globalization.NumberStyles.HexNumber);
                g = int.Parse((colorString[2].ToString() + colorString[2]).ToString(), System.Globalization.NumberStyles.HexNumber);
                b = int.Parse((colorString[3].ToString() + colorString[3]).ToString(), System.Globalization.NumberStyles.HexNumber);
            }
            return new Color(r / 255.0f, g / 255.0f, b / 255.0f, 1.0f);
        }

        /// <summary>
        /// Passes each value to DisposeIfNotNull; the entries stay in the dictionary, and a null
        /// dictionary does nothing.
        /// </summary>
        public static void DisposeAll<T>(this Dictionary<T, IDisposable> disposables)
        {
            if (disposables != null)
            {
                foreach (var _ in disposables)
                {
                    _.Value.DisposeIfNotNull();
                }
            }
        }
    }
}
