// Stand-in for Linq.Extras' XEnumerable (Linq.Extras library): the extension methods the parts call.
using System;
using System.Collections.Generic;

namespace Linq.Extras
{
    public static class XEnumerable
    {
        public static bool IsNullOrEmpty<T>(this IEnumerable<T> source)
        {
            if (source == null)
            {
                return true;
            }
            if (source is ICollection<T> collection)
            {
                return collection.Count == 0;
            }
            using (IEnumerator<T> e = source.GetEnumerator())
            {
                return !e.MoveNext();
            }
        }
    }
}
