/*
 * Extracts a country name or a two-letter region code from a CultureInfo, using its English
 * display name or its culture name.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace SYDENOR.Common.Utils
{
	public static class BclExtensions
	{
		private static readonly Regex CountryPattern = new Regex("([\\w+\\s*\\.*]+\\))");

		public static string GetCountry(this CultureInfo culture)
		{
			// Any culture whose language is Chinese returns "China", whatever region it names.
			if (culture.TwoLetterISOLanguageName.Equals("zh"))
			{
				return "China";
			}
			// The class has no '(', so the match is the text inside the parentheses plus ')'. For
			// "English (United States)" the match is "United States)", which the substring trims
			// to "United States".
			Match match = CountryPattern.Match(culture.EnglishName);
			if (match.Value.Length <= 0)
			{
				return string.Empty;
			}
			return match.Value.Substring(0, match.Value.Length - 1).Trim();
		}

		public static string GetTwoLetterCountryName(this CultureInfo culture)
		{
			// "en-US" splits into two parts and yields "US". A neutral "en" or a three-part name
			// such as "zh-Hans-CN" yields an empty string.
			string[] array = culture.Name.Split('-');
			if (array.Length == 2)
			{
				return array[1];
			}
			return string.Empty;
		}
	}
}
