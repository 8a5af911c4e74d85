using System;

namespace SM.Localization.API.PluralText
{
    /// <summary>
    /// A count held as a double (the club's hint counts, the days left by Math.Ceiling): its text is the plural form of
    /// the nearest whole number, as the counts the resolver's forms name are whole.
    /// </summary>
    public static class PluralTextResolverExtensions
    {
        public static string Resolve(this IPluralTextResolver resolver, double number)
        {
            return resolver.Resolve((long)Math.Round(number, MidpointRounding.AwayFromZero));
        }
    }
}
