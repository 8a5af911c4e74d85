/*
 * Dictionary, array and list helpers: guarded inserts that skip existing keys, a prefix copy, an
 * in-place shuffle, an index search, and a weighted pick from a cumulative table scaled so its
 * last entry is 100.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRITEVEX.Machines.Slots.Components.Utils
{
    public static class TypeExtensions
    {
        /// <summary>
        /// Safe add
        /// </summary>
        public static void AddIfKeyNotExists<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, TValue value)
        {
            // An existing key keeps its old value and no exception is raised for the duplicate.
            if (!dictionary.ContainsKey(key))
            {
                dictionary.Add(key, value);
            }
        }
        
        /// <summary>
        /// Safe add
        /// </summary>
        public static void AddIfKeyNotExistsAndValueNotNull<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, TValue value)
        {
            // A null value is skipped as well, so the key stays free for a later call.
            if (!dictionary.ContainsKey(key) && value != null)
            {
                dictionary.Add(key, value);
            }
        }
        
        /// <summary>
        /// Copies the prefix up to and including currentIndex, for example currentIndex 2 gives the
        /// first three elements; an index past the end makes Array.Copy throw.
        /// </summary>
        public static T[] SubArray<T>(this T[] sourceArray, int currentIndex)
        {
            var length = currentIndex + 1;
            var result = new T[length];
            Array.Copy(sourceArray, result, length);
            return result;
        }

        /// <summary>
        /// Fisher–Yates shuffle in place: n walks down from the end, and each slot is swapped with
        /// a random slot in [0, n].
        /// </summary>
        public static void Shuffle<T>(this T source, Random random) where T: System.Collections.IList {
            var n = source.Count;
            while (n > 1) {
                n--;
                var k = random.Next(n + 1);
                var value = source[k];
                source[k] = source[n];
                source[n] = value;
            }
        }

        public static IReadOnlyList<int> GetIndexes<T>(this T[] source, T value)
        {
            var dest = new List<int>();
            for (var iter = 0; iter < source.Length; iter++)
            {
                if (source[iter].Equals(value))
                {
                    dest.Add(iter);
                }
            }

            return dest;
        }
        
        /// <summary>
        /// Reads the entries as ascending cumulative weights: each is scaled by 100 / last, and the
        /// first scaled value above random × 100 wins; for example [0.2, 0.5, 1.0] gives [20, 50,
        /// 100], a draw of 0.3 gives 30, so 50 at index 1 wins and 0.5 is returned.
        /// </summary>
        public static double GetValueByProbability(this double[] probabilities, Random random)
        {
            var normalizeArray = new double[probabilities.Length];
            var last = probabilities[probabilities.Length - 1];
            
            for (var i = 0; i < probabilities.Length - 1; i++)
            {
                normalizeArray[i] = probabilities[i] * 100 / last;
            }
            
            // The last slot is forced to exactly 100, and NextDouble is below 1, so the search
            // always finds a match on a non-empty array.
            normalizeArray[probabilities.Length-1] = 100;

            var nextRandomDouble = random.NextDouble();
            var result = normalizeArray.Where(x => x > nextRandomDouble * 100).First(); 

            return probabilities[Array.IndexOf(normalizeArray, result)];
        }
    }
}
