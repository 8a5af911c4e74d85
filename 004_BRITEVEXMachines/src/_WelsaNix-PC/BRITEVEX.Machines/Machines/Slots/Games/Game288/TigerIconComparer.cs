/*
 * Orders icons by vertical position and breaks ties by the icon's DrawOrder. Icons at Y 10 and 20
 * put the Y 10 icon first; at equal Y, lower DrawOrder comes first.
 */
using Evtero;
using ReelsEngine.ReelsSceneObjects;
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Game288
{
    class TigerIconComparer : IComparer<IconsInfo>
    {
        public int Compare(IconsInfo x, IconsInfo y)
        {
            var result = x.Position.Y.CompareTo(y.Position.Y);

            if (result != 0)
            {
                return result;
            }

            return x.Icon.DrawOrder.CompareTo(y.Icon.DrawOrder);
        }
    }
}
