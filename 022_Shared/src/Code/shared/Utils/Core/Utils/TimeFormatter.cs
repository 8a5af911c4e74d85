/*
 * Formats timestamps and remaining durations as short text. FormatTimeOrDays shows a clock time
 * for today and a days-ago text for other days. The FormatTimeToEnd overloads show a clock-style
 * time below one day, and from one day on a day count that rounds up past half a day; they differ
 * in how the day text is chosen. The extended-hours variants show total hours below a caller-given
 * hour limit and a day count at or above it.
 */
using System;
using System.Globalization;
using Evtero.Ext;
using SM.Localization.API.PluralText;

namespace SYDENOR.Common.Utils
{
	public static class TimeFormatter
	{
		public class TimeFormatterStrings
		{
			public string DayYesterday;

			/// <summary>
			/// A format string that receives the day count as {0}.
			/// </summary>
			public string DaysAgo;

			public TimeFormatterStrings(string dayYesterday, string daysAgo)
			{
				DayYesterday = dayYesterday;
				DaysAgo = daysAgo;
			}
		}

		/// <summary>
		/// The colons are backslash-escaped, as TimeSpan custom formats require. With a TimeSpan,
		/// "hh" is the hours part (0 to 23). With a DateTime, "hh" is the 12-hour clock and "HH"
		/// the 24-hour clock.
		/// </summary>
		public const string DefaultFormat = "hh\\:mm\\:ss";

		public const string FullDateFormat = "MM\\:dd\\:yy \\:hh\\:mm\\:ss";

		public const string HoursAndMinutesFormat = "hh\\:mm";

		public const string HoursAndMinutes24Format = "HH\\:mm";

		public const string MinutesAndSeconds = "mm\\:ss";

		public const int TwoDaysHours = 48;

		public const int DayHours = 24;

		public static string FormatTimeOrDays(long timestampMs, TimeFormatterStrings strings, string timeFormat = DefaultFormat)
		{
			DateTime currentDate = DateTime.Now;
			DateTime receivedDate = timestampMs.ToDateTime().ToLocalTime();
			// Only a timestamp on today's calendar date shows as a clock time.
			if (currentDate.Date == receivedDate.Date)
			{
				return receivedDate.ToString(timeFormat);
			}
			return DaysPeriod(currentDate, receivedDate, strings);
		}

		public static string FormatTimeToEnd(long ticksToEnd, string plural, string singular, string timeFormat = DefaultFormat)
		{
			TimeSpan timeSpan = TimeSpan.FromTicks(ticksToEnd);
			// Days round up only when more than 24 hours remain and the leftover exceeds 12 hours.
			// So 36.5 h gives 2 and 36 h gives 1, while 12.5 h stays at 0 and prints "12:30:00".
			int days = ((timeSpan.TotalHours > DayHours && timeSpan.TotalHours % DayHours > 12.0) ? (timeSpan.Days + 1) : timeSpan.Days);
			if (days <= 0)
			{
				return timeSpan.ToString(timeFormat);
			}
			// plural is used only for more than one day.
			return string.Format((days > 1) ? plural : singular, days.ToString());
		}

		public static string FormatTimeToEndShortened(long ticksToEnd, string daysShortened, string daysHoursShortened, string timeFormat = DefaultFormat)
		{
			TimeSpan timeSpan = TimeSpan.FromTicks(ticksToEnd);
			int days = timeSpan.Days;
			if (days > 0)
			{
				// Hours are truncated, not rounded: 50.5 h gives 2 days and 2 hours, while 48.5 h
				// gives 0 hours and falls through to daysShortened.
				int hours = (int)((double)timeSpan.TotalHours - (double)(days * DayHours));
				if (hours >= 1)
				{
					return string.Format(daysHoursShortened, days, hours);
				}
				return string.Format(daysShortened, days);
			}
			return timeSpan.ToString(timeFormat);
		}

		public static string FormatTimeToEnd(long ticksToEnd, IPluralTextResolver pluralDayResolver)
		{
			TimeSpan timeSpan = TimeSpan.FromTicks(ticksToEnd);
			int days = ((timeSpan.TotalHours > DayHours && timeSpan.TotalHours % DayHours > 12.0) ? (timeSpan.Days + 1) : timeSpan.Days);
			if (days <= 0)
			{
				return timeSpan.ToString(DefaultFormat);
			}
			return string.Format(pluralDayResolver.Resolve(days), days.ToString());
		}

		public static string FormatTimeToEnd(long ticksToEnd, FormatTimeParameters formatParameters)
		{
			TimeSpan timeSpan = TimeSpan.FromTicks(ticksToEnd);
			int days = ((timeSpan.TotalHours > DayHours && timeSpan.TotalHours % DayHours > 12.0) ? (timeSpan.Days + 1) : timeSpan.Days);
			if (days == 0)
			{
				string time = timeSpan.ToString(formatParameters.TimeFormat);
				if (string.IsNullOrEmpty(formatParameters.TimeText))
				{
					return time;
				}
				return string.Format(formatParameters.TimeText, time);
			}
			string daysAsString = days.ToString();
			// A day resolver takes precedence over the singular and plural texts, and an empty
			// text yields the bare number.
			if (formatParameters.PluralDayResolver != null)
			{
				return string.Format(formatParameters.PluralDayResolver.Resolve(days), daysAsString);
			}
			if (days == 1)
			{
				if (string.IsNullOrEmpty(formatParameters.SingularDayText))
				{
					return daysAsString;
				}
				return string.Format(formatParameters.SingularDayText, daysAsString);
			}
			if (string.IsNullOrEmpty(formatParameters.PluralDaysText))
			{
				return daysAsString;
			}
			return string.Format(formatParameters.PluralDaysText, daysAsString);
		}

		public static string FormatTimeToEndExtendedHours(long ticksToEnd, int maxTimeInHours, string plural)
		{
			return ExtendedHoursTimeFormat(ticksToEnd, maxTimeInHours, (int x) => string.Format(plural, x.ToString()));
		}

		public static string FormatTimeToEndExtendedHoursTextResolver(long ticksToEnd, int maxTimeInHours, IPluralTextResolver pluralDayResolver)
		{
			return ExtendedHoursTimeFormat(ticksToEnd, maxTimeInHours, (int x) => string.Format(pluralDayResolver.Resolve(x), x.ToString()));
		}

		public static string FormatTimeToEndFullHours(long ticksToEnd, string timeFormat = DefaultFormat)
		{
			TimeSpan totalTime = TimeSpan.FromTicks(ticksToEnd);
			int hours = (int)totalTime.TotalHours;
			// Removing the hour tokens leaves, for example, "\:mm\:ss", which formats only minutes
			// and seconds. The hours come from TotalHours, so they can go above 23: 50.5 h gives
			// "50:30:00".
			string formatNoHours = timeFormat.Replace("hh", string.Empty).Replace("HH", string.Empty);
			return string.Format("{0:D2}{1}", hours, totalTime.ToString(formatNoHours, CultureInfo.InvariantCulture));
		}

		private static string DaysPeriod(DateTime current, DateTime received, TimeFormatterStrings strings)
		{
			TimeSpan difference = current.Date - received.Date;
			int days = difference.Days;
			// Any difference of one day or less gives DayYesterday.
			if (days > 1)
			{
				return string.Format(strings.DaysAgo, days);
			}
			return strings.DayYesterday;
		}

		private static string ExtendedHoursTimeFormat(long ticksToEnd, int maxTimeInHours, Func<int, string> daysFormat)
		{
			TimeSpan timeSpan = TimeSpan.FromTicks(ticksToEnd);
			// With a limit of 48, 47.9 h prints "47:54:00", while 50 h counts Days + 1 = 3 days.
			int days = (((int)timeSpan.TotalHours < maxTimeInHours) ? 
				0 : (timeSpan.Days + 1));
			if (days <= 0)
			{
				// Uses DefaultFormat, not a format from the caller.
				return FormatTimeToEndFullHours(ticksToEnd);
			}
			return daysFormat(days);
		}
	}
}
