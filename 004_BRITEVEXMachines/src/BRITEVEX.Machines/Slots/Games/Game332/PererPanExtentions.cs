/*
 * Adds a List ForEach overload whose callback receives each element's index along with the
 * element, in ascending index order.
 */
namespace BRITEVEX.Machines.Slots.Games.Game332
{
    using System;
    using System.Collections.Generic;

    internal static class PererPanExtentions
    {
        public static void ForEach<T>(this List<T> lst, Action<int, T> action)
        {
            for (int i = 0; i < lst.Count; ++i)
            {
                action(i, lst[i]);
            }
        }
    }
}
