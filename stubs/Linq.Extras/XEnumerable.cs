// Stand-in for Linq.Extras' XEnumerable (Linq.Extras library): the extension methods the parts call
// that System.Linq lacks.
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

        /// <summary>An array of the sequence made with its length known beforehand (sized anew if the count was wrong).</summary>
        /// <summary>A queue of the items in their order (the first item is dequeued first).</summary>
        public static Queue<T> ToQueue<T>(this IEnumerable<T> source)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }
            return new Queue<T>(source);
        }

        public static T[] ToArray<T>(this IEnumerable<T> source, int count)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }
            if (count < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(count));
            }
            var result = new T[count];
            int index = 0;
            foreach (T item in source)
            {
                if (index == result.Length)
                {
                    Array.Resize(ref result, Math.Max(4, result.Length * 2));
                }
                result[index++] = item;
            }
            if (index != result.Length)
            {
                Array.Resize(ref result, index);
            }
            return result;
        }

        public static int IndexOf<T>(this IEnumerable<T> source, T item)
        {
            EqualityComparer<T> comparer = EqualityComparer<T>.Default;
            return source.IndexOf(x => comparer.Equals(x, item));
        }

        public static int IndexOf<T>(this IEnumerable<T> source, Func<T, bool> predicate)
        {
            int index = 0;
            foreach (T item in source)
            {
                if (predicate(item))
                {
                    return index;
                }
                index++;
            }
            return -1;
        }

        public static int LastIndexOf<T>(this IEnumerable<T> source, Func<T, bool> predicate)
        {
            int index = 0;
            int last = -1;
            foreach (T item in source)
            {
                if (predicate(item))
                {
                    last = index;
                }
                index++;
            }
            return last;
        }

        /// <summary>A stack of the sequence's elements, pushed in order (the last element on top), as Linq.Extras' ToStack.</summary>
        public static Stack<T> ToStack<T>(this IEnumerable<T> source)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }
            return new Stack<T>(source);
        }

        /// <summary>The elements of the sequence whose key (by the selector) no element of <paramref name="other"/> has, in order, each key once.</summary>
        public static IEnumerable<TSource> ExceptBy<TSource, TKey>(this IEnumerable<TSource> source, IEnumerable<TSource> other, Func<TSource, TKey> keySelector)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }
            if (other == null)
            {
                throw new ArgumentNullException(nameof(other));
            }
            if (keySelector == null)
            {
                throw new ArgumentNullException(nameof(keySelector));
            }
            return ExceptByIterator(source, other, keySelector);
        }

        private static IEnumerable<TSource> ExceptByIterator<TSource, TKey>(IEnumerable<TSource> source, IEnumerable<TSource> other, Func<TSource, TKey> keySelector)
        {
            var seen = new HashSet<TKey>();
            foreach (TSource item in other)
            {
                seen.Add(keySelector(item));
            }
            foreach (TSource item in source)
            {
                if (seen.Add(keySelector(item)))
                {
                    yield return item;
                }
            }
        }
    }
}
