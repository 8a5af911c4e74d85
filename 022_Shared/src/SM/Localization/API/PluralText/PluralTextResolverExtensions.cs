/*
 * Lets a double be resolved by first rounding it to a long.
 */
using System;

namespace SM.Localization.API.PluralText
{
    public static class PluralTextResolverExtensions
    {
        public static string Resolve(this IPluralTextResolver resolver, double number)
        {
            // Halves round away from zero: 2.5 gives 3, -2.5 gives -3, and 2.4 gives 2.
            return resolver.Resolve((long)Math.Round(number, MidpointRounding.AwayFromZero));
        }
    }
}
