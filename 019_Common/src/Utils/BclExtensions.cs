/*
 * Derives a country name and a two-letter country code from a CultureInfo's names.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace SYDENOR.Common.Utils
{
	public static class BclExtensions
	{
		public static string GetCountry(this CultureInfo culture)
		{
			if (culture.TwoLetterISOLanguageName.Equals("zh"))
				return "China";

			Match match = CountryPattern.Match(culture.EnglishName);

			// For "English (United States)" the match is "United States)", giving "United States";
			// with no closing parenthesis the result is empty.
			return match.Value.Length > 0 ? match.Value.Substring(0, match.Value.Length - 1).Trim() : string.Empty;
		}

		public static string GetTwoLetterCountryName(this CultureInfo culture)
		{
			string[] cults = culture.Name.Split(new char[] { '-' });

			// "en-US" gives "US"; "en" or a three-part name gives an empty string.
			return cults.Length == 2 ? cults[1] : string.Empty;
		}

		private static readonly Regex CountryPattern = new Regex(@"([\w+\s*\.*]+\))");
	}
}
