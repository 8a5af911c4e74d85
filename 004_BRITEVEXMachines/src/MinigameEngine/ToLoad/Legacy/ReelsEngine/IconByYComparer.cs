/*
 * Orders icons by ascending Position.Y and breaks ties with the icon's DrawOrder.
 */
using System.Collections.Generic;
using SM.ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine
{
    public class IconByYComparer : IComparer<IconsInfo>
    {
        public int Compare(IconsInfo x, IconsInfo y)
        {
            var cmpY = x.Position.Y.CompareTo(y.Position.Y);
            if (cmpY != 0)
                return cmpY;
            // When Y is equal, the lower DrawOrder sorts first.
            return x.Icon.DrawOrder.CompareTo(y.Icon.DrawOrder);
        }
    }
}
