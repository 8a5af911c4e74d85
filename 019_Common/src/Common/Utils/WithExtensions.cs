/*
 * Runs an action on any value and returns the same value, so setup can be written inline in an
 * expression; a null action throws ArgumentNullException.
 */
using System;

namespace SYDENOR.Common.Utils
{
    public static class WithExtensions
    {
        public static T With<T>(this T obj, Action<T> action)
        {
            if (action == null)
                throw new ArgumentNullException(nameof(action));

            action(obj);
            return obj;
        }
    }
}
