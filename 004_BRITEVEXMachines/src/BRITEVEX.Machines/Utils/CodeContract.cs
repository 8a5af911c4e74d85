/*
 * Guard helpers that throw an exception of type T when a condition is false.
 */
using System;

namespace BRITEVEX.Machines.Utils
{
    public static class CodeContract
    {
        public static void Requires<T>(bool condition) where T : Exception, new()
        {
            if (!condition)
                throw new T();
        }

        /// <summary>
        /// T is built by reflection through a constructor taking one string; if T has no such
        /// constructor, Activator throws MissingMethodException instead.
        /// </summary>
        public static void Requires<T>(bool condition, string userMessage) where T : Exception
        {
            if (!condition)
                throw (T)Activator.CreateInstance(typeof(T), new object[] { userMessage });
        }
    }
}
