/*
 * Immutable set of day texts, a plural resolver, time text and a time format for displaying
 * durations, filled in through a nested fluent Builder. Build copies the builder's current values,
 * so later builder calls do not change instances already built. Empty holds the builder defaults:
 * empty strings, no resolver and a colon-separated hours, minutes and seconds format.
 */
using SM.Localization.API;
using SM.Localization.API.PluralText;

namespace SYDENOR.Common.Utils
{
	public class FormatTimeParameters
	{
		public static readonly FormatTimeParameters Empty = new FormatTimeParameters(new Builder());

		public string PluralDaysText { get; }

		public string SingularDayText { get; }

		public IPluralTextResolver PluralDayResolver { get; }

		public string TimeText { get; }

		public string TimeFormat { get; }

		/// <summary>
		/// The private constructor means instances come only from Builder.Build or Empty.
		/// </summary>
		private FormatTimeParameters(Builder builder)
		{
			PluralDaysText = builder.PluralDaysText;
			SingularDayText = builder.SingularDayText;
			TimeText = builder.TimeText;
			TimeFormat = builder.TimeFormat;
			PluralDayResolver = builder.PluralDayResolver;
		}

		public class Builder
		{
			public string PluralDaysText { get; private set; } = string.Empty;

			public string SingularDayText { get; private set; } = string.Empty;

			/// <summary>
			/// Unlike the text properties, the resolver has no default and stays null unless set.
			/// </summary>
			public IPluralTextResolver PluralDayResolver { get; private set; }

			public string TimeText { get; private set; } = string.Empty;

			/// <summary>
			/// Custom TimeSpan formats need literal colons escaped, so a span of 1 h 2 min 3 s
			/// formats as "01:02:03".
			/// </summary>
			public string TimeFormat { get; private set; } = "hh\\:mm\\:ss";

			/// <summary>
			/// Each With method overwrites one value and returns the same builder so calls can
			/// chain.
			/// </summary>
			public Builder WithPluralDays(string pluralDays)
			{
				PluralDaysText = pluralDays;
				return this;
			}

			public Builder WithSingularDay(string singularDay)
			{
				SingularDayText = singularDay;
				return this;
			}

			public Builder WithPluralDayResolver(IPluralTextResolver pluralDayResolver)
			{
				PluralDayResolver = pluralDayResolver;
				return this;
			}

			public Builder WithTimeText(string timeText)
			{
				TimeText = timeText;
				return this;
			}

			public Builder WithTimeFormat(string timeFormat)
			{
				TimeFormat = timeFormat;
				return this;
			}

			public FormatTimeParameters Build()
			{
				return new FormatTimeParameters(this);
			}
		}
	}
}
