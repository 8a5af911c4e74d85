/*
 * Drops the fraction and groups thousands with commas whatever the culture: 1234567.89 gives
 * "1,234,567" and -2.7 gives "-2".
 */
using System;
using System.Globalization;
using SM.TextValueFormatter.Contracts;

namespace SM.TextValueFormatter.Implementation
{
    public class CommaSeparatedRangeFormatter : IValueFormatter
    {
        public string Format(double value)
        {
            return Math.Truncate(value).ToString("#,0", CultureInfo.InvariantCulture);
        }
    }
}
