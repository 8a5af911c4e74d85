/*
 * Formats floats with two decimals and a '.' separator, and parses them back, through one culture
 * that is built on first use and cached.
 */
using System.Globalization;

namespace SYDENOR.Common.Utils
{
	public static class FloatToStringExtensions
	{
		private static CultureInfo _ci;

		private static CultureInfo UserCulture
		{
			get
			{
				if (_ci == null)
				{
					_ci = (CultureInfo)new CultureInfo("en-US").Clone();
					// A fresh NumberFormatInfo replaces the en-US one. With NumberDecimalDigits
					// set to 2, "F" turns 3.14159f into "3.14".
					_ci.NumberFormat = new NumberFormatInfo();
					_ci.NumberFormat.NumberDecimalSeparator = ".";
					_ci.NumberFormat.NumberDecimalDigits = 2;
				}
				return _ci;
			}
		}

		public static string ConvertToString(this float number)
		{
			return number.ToString("F", UserCulture);
		}

		public static float ConvertToFloat(this string numberString)
		{
			return float.Parse(numberString, UserCulture);
		}
	}
}
