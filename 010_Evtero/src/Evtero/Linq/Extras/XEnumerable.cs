/*
 * Adds an IsNullOrEmpty extension for List<T> that forwards to EnumerableExt.IsNullOrEmpty.
 */
using System.Collections.Generic;
using Evtero.Ext;

namespace Evtero.Linq.Extras
{
    public static class XEnumerable
    {
        public static bool IsNullOrEmpty<T>(this List<T> source)
        {
            return EnumerableExt.IsNullOrEmpty(source);
        }
    }
}
