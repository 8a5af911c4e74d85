/*
 * Null-tolerant collection helpers: emptiness checks, lookups with defaults, a single-item union,
 * and conversions that return the source itself when it already has the target type. Foreach walks
 * a sequence of sequences and passes each value with its outer and inner position.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Evtero.Ext
{
    public static class EnumerableExt
    {
        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }

        public static bool IsNullOrEmpty<T>(this IEnumerable<T> source)
        {
            if (source == null)
                return true;
            // Counted collections answer from Count. Other sequences are enumerated, and only as
            // far as their first element.
            var collection = source as ICollection<T>;
            if (collection != null)
                return collection.Count == 0;
            var readOnly = source as IReadOnlyCollection<T>;
            if (readOnly != null)
                return readOnly.Count == 0;
            using (var enumerator = source.GetEnumerator())
                return !enumerator.MoveNext();
        }

        public static bool IsNullOrEmpty<T>(this T[] source)
        {
            return source == null || source.Length == 0;
        }

        public static bool IsNullOrEmpty(this IEnumerable source)
        {
            if (source == null)
                return true;
            // Only ICollection is answered by count; any other sequence is probed by moving to its
            // first element.
            var collection = source as ICollection;
            if (collection != null)
                return collection.Count == 0;
            return !source.GetEnumerator().MoveNext();
        }

        public static IEnumerable<T> Union<T>(this IEnumerable<T> source, T item)
        {
            // Union is a set union, so duplicates collapse. For example, {1,1,2} with item 2
            // yields {1,2}.
            return source.Union(new[] { item });
        }

        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
                action(item);
        }

        public static T[] ToArrayOrSelf<T>(this IEnumerable<T> source)
        {
            // Returns the same array instance when the source is already an array, so changes to
            // the result also change the source.
            return source as T[] ?? source.ToArray();
        }

        public static List<T> ToListOrSelf<T>(this IEnumerable<T> source)
        {
            // Like ToArrayOrSelf, an existing List is returned as the same instance rather than
            // copied.
            return source as List<T> ?? source.ToList();
        }

        public static TValue GetWithDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue = default(TValue))
        {
            TValue value;
            // A null dictionary or null key returns the default instead of throwing.
            if (dictionary == null || key == null || !dictionary.TryGetValue(key, out value))
                return defaultValue;
            return value;
        }

        public static TValue GetWithDefault<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue = default(TValue))
        {
            // The cast selects the IDictionary overload; without it, overload resolution would
            // pick this method again.
            return ((IDictionary<TKey, TValue>)dictionary).GetWithDefault(key, defaultValue);
        }

        public static T SafeGetFirstOrDefault<T>(this IEnumerable<T> source, Func<T, bool> predicate)
        {
            // Only a null source is absorbed here.
            return source == null ? default(T) : source.FirstOrDefault(predicate);
        }

        public static void Foreach<T>(this IEnumerable<IEnumerable<T>> reels, Action<int, int, T> action)
        {
            // reel counts outer sequences and line restarts at 0 for each one. For {{a,b},{c}} the
            // calls are (0,0,a), (0,1,b) and (1,0,c).
            var reel = 0;
            foreach (var column in reels)
            {
                var line = 0;
                foreach (var value in column)
                    action(reel, line++, value);
                reel++;
            }
        }
    }
}
