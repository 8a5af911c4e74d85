/*
 * Orders reel icons by packing each one into a 64-bit key and comparing the keys in ascending
 * order. Icons in the top-most list therefore sort after all others. Priority icons come next, and
 * the remaining ties are ordered by x, then by y.
 */
namespace BRITEVEX.Machines.Slots.Games.Game339
{
    using System;
    using System.Collections.Generic;
    using ReelsEngine.ReelsSceneObjects;
    using BRITEVEX.Machines.Slots.Games.Common;

    public class BaseIconsComparer : IComparer<IconsInfo>
    {
        private const int TopMostIconIndexPosition = 63;
        private const int PriorityIconIndexPosition = 62;
        private const int XCoordinateIconIndexPosition = 42;
        private const int YCoordinateIconIndexPosition = 22;
        /// <summary>
        /// Adding 10000 keeps coordinates down to -10000 non-negative before the unsigned cast.
        /// Because y's field starts 20 bits below x's, y + 10000 must stay under 2^20 for x to
        /// outweigh y; for example, x = 5 encodes as 10005 &lt;&lt; 42.
        /// </summary>
        private const int AvoidNegativeValues = 10000;

        private readonly int[] _priorityVisibilityIcons;
        private readonly int[] _topMostVisibilityIcons;

        public BaseIconsComparer(int[] topMostVisibilityIcons, int[] priorityVisibilityIcons)
        {
            _topMostVisibilityIcons = topMostVisibilityIcons;
            _priorityVisibilityIcons = priorityVisibilityIcons;
        }

        public int Compare(IconsInfo a, IconsInfo b)
        {
            // Positions are truncated to int before encoding, so x values of 3.7 and 3.2 compare
            // equal on that axis.
            var encodedAValue = EncodeIcon(a.Id, (int)a.Position.X, (int)a.Position.Y);
            var encodedBValue = EncodeIcon(b.Id, (int)b.Position.X, (int)b.Position.Y);
            var result = encodedAValue.CompareTo(encodedBValue);
            return result;
        }

        protected virtual UInt64 EncodeIcon(Int32 iconIndex, Int32 x, Int32 y) //  most importand bit on top, less important bits on bottom, so greater number holds greater icon
        {
            UInt64 icon = 0;
            var xTruncatedValue = (UInt32)(x + AvoidNegativeValues);
            var yTruncatedValue = (UInt32)(y + AvoidNegativeValues);

            if (ReelsProbe.DoArrayContainsSymbolWithIndex(_topMostVisibilityIcons, iconIndex))
            {
                icon |= (1ul << TopMostIconIndexPosition);
            }

            if (ReelsProbe.DoArrayContainsSymbolWithIndex(_priorityVisibilityIcons, iconIndex))
            {
                icon |= (1ul << PriorityIconIndexPosition);
            }

            icon |= (UInt64)xTruncatedValue << XCoordinateIconIndexPosition;
            icon |= (UInt64)yTruncatedValue << YCoordinateIconIndexPosition;

            return icon;
        }
    }
}
