/*
 * Builds predicates over an input count and an output count. All needs them equal, AtLeast(n) and
 * Exactly(n) test only the output, and Optional accepts any non-negative output.
 */
using System;

namespace BRITEVEX.DynamicAssets.API
{
    public class DynamicAssetsCustomizationStrategy
    {
        public static Func<int, int, bool> Optional
        {
            get
            {
                return (input, output) => output >= 0;
            }
        }

        public static Func<int, int, bool> AtLeastOne
        {
            get
            {
                return AtLeast(1);
            }
        }

        /// <summary>
        /// A public static field, unlike the getters, so it is one shared delegate that any caller
        /// can reassign.
        /// </summary>
        public static Func<int, int, bool> All = (input, output) => input == output;

        public static Func<int, int, bool> AtLeast(int atLeast)
        {
            return (input, output) => output >= atLeast;
        }

        public static Func<int, int, bool> Exactly(int count)
        {
            return (input, output) => output == count;
        }
    }
}
