using System;

namespace SM.Localization.API.PluralText
{
    public static class PluralRules
    {
        public static PluralForm For(string language, long number)
        {
            long n = Math.Abs(number);
            long n10 = n % 10;
            long n100 = n % 100;
            switch ((language ?? string.Empty).ToLowerInvariant())
            {
                case "ja": case "zh": case "ko": case "th": case "id": case "ms": case "vi":
                    return PluralForm.Other;
                case "fr": case "pt":
                    return n <= 1 ? PluralForm.One : PluralForm.Other;
                case "ru": case "uk": case "be":
                    if (n10 == 1 && n100 != 11)
                        return PluralForm.One;
                    return n10 >= 2 && n10 <= 4 && (n100 < 12 || n100 > 14) ? PluralForm.Few : PluralForm.Many;
                case "pl":
                    if (n == 1)
                        return PluralForm.One;
                    return n10 >= 2 && n10 <= 4 && (n100 < 12 || n100 > 14) ? PluralForm.Few : PluralForm.Many;
                case "cs": case "sk":
                    if (n == 1)
                        return PluralForm.One;
                    return n >= 2 && n <= 4 ? PluralForm.Few : PluralForm.Other;
                case "he":
                    if (n == 1)
                        return PluralForm.One;
                    return n == 2 ? PluralForm.Two : PluralForm.Other;
                case "ar":
                    if (n <= 2)
                        return n == 0 ? PluralForm.Zero : n == 1 ? PluralForm.One : PluralForm.Two;
                    if (n100 >= 3 && n100 <= 10)
                        return PluralForm.Few;
                    return n100 >= 11 ? PluralForm.Many : PluralForm.Other;
                default:
                    return n == 1 ? PluralForm.One : PluralForm.Other;
            }
        }
    }
}
