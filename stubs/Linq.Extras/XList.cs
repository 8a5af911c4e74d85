// Stand-in for Linq.Extras' XList (Linq.Extras library): in-place list operations the parts call.
using System;
using System.Collections.Generic;

namespace Linq.Extras
{
    public static class XList
    {
        [ThreadStatic]
        private static Random _random;

        public static void Shuffle<T>(this IList<T> list)
        {
            list.Shuffle(_random ?? (_random = new Random()));
        }

        public static void Shuffle<T>(this IList<T> list, Random random)
        {
            for (int i = list.Count - 1; i > 0; i--)
            {
                int j = random.Next(i + 1);
                T tmp = list[i];
                list[i] = list[j];
                list[j] = tmp;
            }
        }
    }
}
