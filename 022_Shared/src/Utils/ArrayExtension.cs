/*
 * Small array helpers. They can append one element or concatenate two arrays into a new array,
 * shuffle an array in place, or transpose a jagged array after cutting it to its shortest row.
 */
using System;
using System.Linq;

namespace SYDENOR.Common.Utils
{
    public static class ArrayUtils
    {
        public static T[] ArrayAppend<T>(T[] a, T objToAppend)
        {
            var result = new T[a.Length + 1];
            a.CopyTo(result, 0);
            result[a.Length] = objToAppend;
            return result;
        }

        public static T[] ArrayConcat<T>(this T[] a, T[] b)
        {
            var result = new T[a.Length  + b.Length];
            a.CopyTo(result, 0);
            b.CopyTo(result, a.Length);
            return result;
        }

        /// <summary>
        /// Distribut elements of array randomly.
        /// Based on Fisher-Yates shuffle algorithm.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="arr">We suggest pass here mutable collection, because origin collection would change.</param> 
        public static void Shuffle<T>(T[] arr)
        {
            var random = new Random(DateTime.Now.Millisecond);

            // Walks from the last index down to 1 and swaps each slot with a random index in 0..i
            // inclusive. Arrays of length 0 or 1 are left unchanged.
            for (var i = arr.Length - 1; i >= 1; --i)
            {
                var j = random.Next(i + 1);
                var tmp = arr[j];
                arr[j] = arr[i];
                arr[i] = tmp;
            }
        }

        public static T[][] Transpose<T>(this T[][] array)
        {
            var elemMin = array.Select(x => x.Length).Min();
            // Each element is paired with its column index, grouped by that index, and each group
            // becomes one row. For example, rows {1,2,3} and {4,5} give elemMin 2 and the result
            // {{1,4},{2,5}}. An empty outer array makes Min throw.
            return array.SelectMany(x => x.Take(elemMin).Select((y, i) => new { y, i })).GroupBy(x => x.i, x => x.y, (x, y) => y.ToArray()).ToArray();
        }
    }
}
