/*
 * Orders icons by packing each one into a 64-bit unsigned key and comparing the keys. Bit 63 is
 * set for topmost icons and bit 62 for priority icons. Above the 22 low bits, X and Y are stored
 * offset by 10000, with X at bit 42 and Y at bit 22. As a result, topmost icons sort after all
 * others, then priority icons, then the rest by X, and at equal X by Y.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.Utils;
using SM.ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Common.IconComparers
{
    public class BaseIconsComparer : IComparer<IconsInfo>
    {
        private const int TopMostIconIndexPosition = 63;
        private const int PriorityIconIndexPosition = 62;
        private const int XCoordinateIconIndexPosition = 42;
        private const int YCoordinateIconIndexPosition = 22;
        /// <summary>
        /// This is added to each coordinate before the uint cast. Coordinates down to -10000 stay
        /// non-negative, and -50 is stored as 9950.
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
            var priorityA = EncodeIcon(a.Id, (int) a.Position.X, (int) a.Position.Y);
            var priorityB = EncodeIcon(b.Id, (int) b.Position.X, (int) b.Position.Y);

            return priorityA.CompareTo(priorityB);
        }

        /// <summary>
        /// The method is virtual, so subclasses can change the packing while Compare stays the
        /// same.
        /// </summary>
        protected virtual ulong EncodeIcon(int iconIndex, int x, int y)
        {
            ulong priority = 0;

            var encodedX = (uint) (x + AvoidNegativeValues);
            var encodedY = (uint) (y + AvoidNegativeValues);

            if (_topMostVisibilityIcons.DoArrayContainsSymbolWithIndex(iconIndex))
            {
                priority |= 1UL << TopMostIconIndexPosition;
            }

            if (_priorityVisibilityIcons.DoArrayContainsSymbolWithIndex(iconIndex))
            {
                priority |= 1UL << PriorityIconIndexPosition;
            }

            // Each coordinate field is 20 bits wide, so x + 10000 and y + 10000 must stay below
            // 1048576 or they spill into the next field. Example: an unlisted icon at (100, 200)
            // gets the key 10100 << 42 | 10200 << 22.
            priority |= (ulong) encodedX << XCoordinateIconIndexPosition;
            priority |= (ulong) encodedY << YCoordinateIconIndexPosition;

            return priority;
        }
    }
}
