using System;
using System.Globalization;

namespace SYDENOR.Common.Utils
{
	public static class CoinsShortFormatter
	{
		public static string Format(double inputValue, int minDigitsAfterDecimal, int maxDigitsAfterDecimal, string separator = "")
		{
			double num = Math.Floor(inputValue);
			string text = num.ToString("F0", CultureInfo.InvariantCulture);
			string text2 = string.Empty;
			if (Math.Abs(num) >= Math.Pow(10.0, 12.0))
			{
				text2 = "T";
				text = ShortenValue(num, minDigitsAfterDecimal, maxDigitsAfterDecimal, 12);
			}
			else if (Math.Abs(num) >= Math.Pow(10.0, 9.0))
			{
				text2 = "B";
				text = ShortenValue(num, minDigitsAfterDecimal, maxDigitsAfterDecimal, 9);
			}
			else if (Math.Abs(num) >= Math.Pow(10.0, 6.0))
			{
				text2 = "M";
				text = ShortenValue(num, minDigitsAfterDecimal, maxDigitsAfterDecimal, 6);
			}
			else if (Math.Abs(num) >= Math.Pow(10.0, 3.0))
			{
				text2 = "K";
				text = ShortenValue(num, minDigitsAfterDecimal, maxDigitsAfterDecimal, 3);
			}
			if (!string.IsNullOrEmpty(text2))
			{
				return $"{text}{separator}{text2}";
			}
			return text;
		}

		private static string ShortenValue(double value, int minDigitsAfterDecimal, int maxDigitsAfterDecimal, int power)
		{
			string text = value.ToString("F0", CultureInfo.InvariantCulture).Split('.')[0];
			int num = text.Length - power;
			string text2 = text.Substring(0, num);
			string text3 = text.Substring(num, maxDigitsAfterDecimal).TrimEnd('0');
			text3 = text3.PadRight(minDigitsAfterDecimal, '0');
			if (text3.Length != 0)
			{
				return text2 + "." + text3;
			}
			return text2;
		}
	}
}
