/*
 * Floors a number and abbreviates it with a K, M, B or T suffix. The scale is chosen by magnitude,
 * and the shortened text is built by cutting the integer's digit string at the suffix's power of
 * ten, not by dividing.
 */
using System;
using System.Globalization;

namespace SYDENOR.Common.Utils
{
	public static class CoinsShortFormatter
	{
		public static string Format(double inputValue, int minDigitsAfterDecimal, int maxDigitsAfterDecimal, string separator = "")
		{
			// Flooring drops any fraction, and negative values move away from zero: -1.5 becomes
			// -2.
			double value = Math.Floor(inputValue);
			string valueText = value.ToString("F0", CultureInfo.InvariantCulture);
			string suffix = string.Empty;
			if (Math.Abs(value) >= Math.Pow(10.0, 12.0))
			{
				suffix = "T";
				valueText = ShortenValue(value, minDigitsAfterDecimal, maxDigitsAfterDecimal, 12);
			}
			else if (Math.Abs(value) >= Math.Pow(10.0, 9.0))
			{
				suffix = "B";
				valueText = ShortenValue(value, minDigitsAfterDecimal, maxDigitsAfterDecimal, 9);
			}
			else if (Math.Abs(value) >= Math.Pow(10.0, 6.0))
			{
				suffix = "M";
				valueText = ShortenValue(value, minDigitsAfterDecimal, maxDigitsAfterDecimal, 6);
			}
			else if (Math.Abs(value) >= Math.Pow(10.0, 3.0))
			{
				suffix = "K";
				valueText = ShortenValue(value, minDigitsAfterDecimal, maxDigitsAfterDecimal, 3);
			}
			if (!string.IsNullOrEmpty(suffix))
			{
				return $"{valueText}{separator}{suffix}";
			}
			return valueText;
		}

		private static string ShortenValue(double value, int minDigitsAfterDecimal, int maxDigitsAfterDecimal, int power)
		{
			string digits = value.ToString("F0", CultureInfo.InvariantCulture).Split('.')[0];
			// For 1234567 with power 6: digits is "1234567", so integerLength is 1. A leading
			// minus counts in the length, so it stays in integerPart.
			int integerLength = digits.Length - power;
			string integerPart = digits.Substring(0, integerLength);
			// With max 2 this takes "23", giving "1.23". For 1200000 it takes "20", which is
			// trimmed to "2". maxDigitsAfterDecimal must not exceed power, or Substring runs past
			// the end of the string.
			string fraction = digits.Substring(integerLength, maxDigitsAfterDecimal).TrimEnd('0');
			// Padding restores zeros up to the minimum. With min 0, the digits "00" become empty
			// and only the integer part is returned.
			fraction = fraction.PadRight(minDigitsAfterDecimal, '0');
			if (fraction.Length != 0)
			{
				return integerPart + "." + fraction;
			}
			return integerPart;
		}
	}
}
