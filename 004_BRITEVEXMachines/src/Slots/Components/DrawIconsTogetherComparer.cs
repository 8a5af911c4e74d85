/*
 * Orders icon infos by ascending Id, so icons with the same Id end up next to each other when
 * sorted.
 */
using System.Collections.Generic;
using ReelsEngine.ReelsSceneObjects;

namespace BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine
{
    class DrawIconsTogetherComparer : IComparer<IconsInfo>
    {
        public int Compare(IconsInfo x, IconsInfo y)
        {
            return x.Id.CompareTo(y.Id);
        }
    }
}
