/*
 * Orders IconsInfo values by position for sorting icons. SimpleIconComparer adapts a comparison
 * function to IComparer. Its static methods are ready-made functions: by X, by Y, by Y then X
 * ascending, by Y then X reversed, and by Y reversed then X ascending. ComparisonInfo is a
 * readonly pair of icons with a special flag for each.
 */
using System.Collections.Generic;
using SM.ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine
{
    public class SimpleIconComparer : IComparer<IconsInfo>
    {
        /// <summary>
        /// Called for every comparison, so it must be non-null when Compare runs.
        /// </summary>
        private readonly System.Func<IconsInfo, IconsInfo, int> _comparisonFunc;

        public SimpleIconComparer(System.Func<IconsInfo, IconsInfo, int> comparisonFunc)
        {
            _comparisonFunc = comparisonFunc;
        }

        public int Compare(IconsInfo a, IconsInfo b)
        {
            return _comparisonFunc.Invoke(a, b);
        }

        public static int CompareIconsX(IconsInfo a, IconsInfo b)
        {
            return a.Position.X.CompareTo(b.Position.X);
        }

        public static int CompareIconsY(IconsInfo a, IconsInfo b)
        {
            return a.Position.Y.CompareTo(b.Position.Y);
        }

        public static int CompareIconsYandX(IconsInfo a, IconsInfo b)
        {
            // Rows are compared first, and X only breaks ties. For example, Y 1 X 5 sorts before Y
            // 2 X 0.
            var result = a.Position.Y.CompareTo(b.Position.Y);
            if (result == 0)
            {
                result = a.Position.X.CompareTo(b.Position.X);
            }
            return result;
        }

        /// <summary>
        /// Example: two icons at Y 1 with X 0 and X 3. The one at X 3 comes first.
        /// </summary>
        public static int CompareIconsYandInvertX(IconsInfo a, IconsInfo b)
        {
            var result = a.Position.Y.CompareTo(b.Position.Y);
            if (result == 0)
            {
                result = b.Position.X.CompareTo(a.Position.X);
            }
            return result;
        }

        /// <summary>
        /// Higher Y sorts first, so Y 2 comes before Y 1. Among equal Y, lower X comes first.
        /// </summary>
        public static int CompareIconsInvertYandX(IconsInfo a, IconsInfo b)
        {
            var result = b.Position.Y.CompareTo(a.Position.Y);
            if (result == 0)
            {
                result = a.Position.X.CompareTo(b.Position.X);
            }
            return result;
        }
    }

    /// <summary>
    /// Pairs two icons with a flag for each saying whether it counts as special.
    /// </summary>
    public struct ComparisonInfo
    {
        public readonly IconsInfo A;
        public readonly IconsInfo B;
        public readonly bool ASpecial;
        public readonly bool BSpecial;

        public ComparisonInfo(IconsInfo a, IconsInfo b, bool aSpecial, bool bSpecial)
        {
            A = a;
            B = b;
            ASpecial = aSpecial;
            BSpecial = bSpecial;
        }
    }
}
