/*
 * Builds a formatter that applies a .NET format specifier with the invariant culture, so format
 * `0.00` becomes `{0:0.00}` and turns 3.14159 into `3.14`.
 */
using System;
using System.Globalization;

namespace MinigameEngine.Infrastructure.Executor.Message
{
    public static class FormatHelper
    {
        public static Func<object, string> GetFormatter(string format)
        {
            return x => DataFormat(x, format);
        }

        static string DataFormat(object data, string format)
        {
            format = String.Format("{{0:{0}}}", format);
            return string.Format(CultureInfo.InvariantCulture, format, data);
        }
    }
}
