/*
 * Orders icons for drawing so that on-screen sticky icons sort after all others, and icons of the
 * same kind sort by vertical position.
 */
using System;
using System.Collections.Generic;
using Evtero;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Utils;
using StandardView = BRITEVEX.Machines.Utils.Layout.StandardView;

namespace BRITEVEX.Machines.Slots.Games.Game304
{
    // ReSharper disable once InconsistentNaming
    public class SecretUnicornIconsComparer : IComparer<IconsInfo>
    {
        public int Compare(IconsInfo x, IconsInfo y)
        {
            // The binary search needs StickyIcons sorted in ascending order. An icon with a
            // negative Y never counts as sticky.
            var xIsStickyIcon = Array.BinarySearch(SecretUnicornConst.StickyIcons, x.Id) >= 0 && x.Position.Y >= 0;
            var yIsStickyIcon = Array.BinarySearch(SecretUnicornConst.StickyIcons, y.Id) >= 0 && y.Position.Y >= 0;

            // Example: a sticky x at Y 10 against a non-sticky y at Y 50 returns 1, so x sorts
            // after y despite its lower Y.
            if (xIsStickyIcon ^ yIsStickyIcon)
                return xIsStickyIcon ? 1 : -1;

            return x.Position.Y.CompareTo(y.Position.Y);
        }
    }
}
