/*
 * Orders icons in three tiers, and icons later in the order sort after earlier ones. Topmost icons
 * sort after all others. Among the rest, top icons sort after plain ones, but only when their Y is
 * 0 or more. Within a tier, order is by ascending Y.
 */
using System;
using System.Collections.Generic;
using SM.ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Common.IconComparers
{
    public class DuplexIconComparer : IComparer<IconsInfo>
    {
        private readonly int[] _topIcons;
        private readonly int[] _topmostIcons;

        public DuplexIconComparer(int[] topmostIcons, int[] topIcons)
        {
            _topmostIcons = topmostIcons;
            _topIcons = topIcons;
        }

        public virtual int Compare(IconsInfo a, IconsInfo b)
        {
            var aIsTopmost = Array.IndexOf(_topmostIcons, a.Id) > -1;
            var bIsTopmost = Array.IndexOf(_topmostIcons, b.Id) > -1;

            if (aIsTopmost && bIsTopmost)
            {
                // Two topmost icons are ordered only by Y, so X never matters here.
                return a.Position.Y.CompareTo(b.Position.Y);
            }

            if (aIsTopmost)
            {
                return 1;
            }

            if (bIsTopmost)
            {
                return -1;
            }

            // A top-list icon with negative Y counts as plain. Example: a top icon at Y -10
            // against a plain icon at Y 5 compares by Y, so the top icon sorts first.
            var aIsTop = Array.IndexOf(_topIcons, a.Id) > -1 && a.Position.Y >= 0;
            var bIsTop = Array.IndexOf(_topIcons, b.Id) > -1 && b.Position.Y >= 0;

            if (aIsTop == bIsTop)
            {
                return a.Position.Y.CompareTo(b.Position.Y);
            }

            if (aIsTop)
            {
                return 1;
            }

            return -1;
        }
    }
}
