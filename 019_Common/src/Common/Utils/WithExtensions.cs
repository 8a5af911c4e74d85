using System;

namespace SYDENOR.Common.Utils
{
    /// <summary>
    /// Sets up an object inside an expression: <c>Create().With(o => ...)</c> runs the action on the object and hands the
    /// same object on (the top panel prepares its payment result popup so inside the popup's factory).
    /// </summary>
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
