/*
 * Formats a value with the formatter of the first range that contains it, and falls back to
 * comma-grouped whole numbers when no range does. Subclasses swap the table by overriding
 * RangeFormatterInfos, which then replaces the constructor's array.
 */
using System.Linq;
using SM.TextValueFormatter.Contracts;
using SM.TextValueFormatter.Model;

namespace SM.TextValueFormatter.Implementation.Container
{
    public class RangeFormatContainer : IValueFormatter
    {
        private static readonly IValueFormatter Fallback = new CommaSeparatedRangeFormatter();

        private readonly RangeFormatterInfo[] _rangeFormatterInfos;

        public RangeFormatContainer(params RangeFormatterInfo[] rangeFormatterInfos)
        {
            _rangeFormatterInfos = rangeFormatterInfos;
        }

        protected virtual RangeFormatterInfo[] RangeFormatterInfos => _rangeFormatterInfos;

        public string Format(double value)
        {
            // The first match wins, and a null table sends every value to the fallback.
            var info = (RangeFormatterInfos ?? new RangeFormatterInfo[0]).FirstOrDefault(i => i.Range.Contains(value));
            return (info?.Formatter ?? Fallback).Format(value);
        }
    }
}
