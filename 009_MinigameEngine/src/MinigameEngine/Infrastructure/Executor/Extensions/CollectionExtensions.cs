/*
 * Indexing that falls back to the first element, or `default(T)` when empty, once the index
 * reaches the count.
 */
using System.Collections.Generic;
using System.Linq;

namespace MinigameEngine.Infrastructure.Executor.Extensions
{
    public static class CollectionExtensions
    {
        public static T GetValueByIndex<T>(this IReadOnlyList<T> collection, int index)
        {
            // For example, index 5 on three items returns item 0; a negative index still throws.
            return collection.Count <= index ? collection.FirstOrDefault() : collection[index];
        }
    }
}
