/*
 * Orders icons for drawing: any ID from 21 to 28 inclusive sorts after every other ID, and icons
 * within the same group sort by ascending X position.
 */
using ReelsEngine.ReelsSceneObjects;
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Game313
{
    internal class WildSeasonsIconComparer : IComparer<IconsInfo>
    {
        private const int StickyStartIndex = 21;
        private const int StickyEndIndex = 28;

        public int Compare(IconsInfo x, IconsInfo y)
        {
            var xIsFree = x.Id >= StickyStartIndex && x.Id <= StickyEndIndex;
            var yIsFree = y.Id >= StickyStartIndex && y.Id <= StickyEndIndex;

            if (xIsFree == yIsFree)
                return x.Position.X.CompareTo(y.Position.X);
            return xIsFree ? 1 : -1;
        }
    }
}
