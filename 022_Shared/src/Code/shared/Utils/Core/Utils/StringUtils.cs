/*
 * Chooses singular or plural wording, adds English ordinal suffixes and capitalises the first
 * letter of a string.
 */
using System;
using System.Linq;
using Evtero.Ext;

namespace SYDENOR.Common.Utils
{
	public class StringUtils
	{
		public static string HandlePlural(int amount, string singularForm, string pluralForm)
		{
			// Only 1 and -1 take the singular; 0 and 2 take the plural.
			if (Math.Abs(amount) != 1)
			{
				return pluralForm;
			}
			return singularForm;
		}

		public static string HandlePluralWithDouble(double amount, string singularForm, string pluralForm)
		{
			// Unlike HandlePlural, only amounts above 1.0 are plural, so 0 and 0.5 take the
			// singular form.
			if (!(amount > 1.0))
			{
				return singularForm;
			}
			return pluralForm;
		}

		public static string HandlePluralAmount(double amount, string singularForm, string pluralForm)
		{
			// The chosen form is a format string whose {0} receives the amount from
			// ToCommaSeparatedString.
			return string.Format(HandlePluralWithDouble(amount, singularForm, pluralForm), amount.ToCommaSeparatedString());
		}

		public static string Ordinal(int number)
		{
			int modTen = number % 10;
			// A tens digit of 1 forces "th": for 112, floor(11.2) = 11 and 11 % 10 = 1, giving
			// "112th". For 21 the tens digit is 2, giving "21st".
			if ((int)Math.Floor((float)((float)number / 10f)) % 10 == 1)
			{
				return number + "th";
			}
			switch (modTen)
			{
			case 1:
				return number + "st";
			case 2:
				return number + "nd";
			case 3:
				return number + "rd";
			default:
				return number + "th";
			}
		}

		public static string FirstCharToUpper(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				// Null or empty input returns an empty string, not null.
				return string.Empty;
			}
			return text.First().ToString().ToUpper() + text.Substring(1);
		}
	}
}
