/*
 * Naming scheme for expanding wild assets: action names for looping and expanding, per-icon loop
 * and sound names, and per-row expand names.
 */
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components.ExpandingWilds
{
    public interface IExpandingWildNameConvention : IIconNameConvention
    {
        string GetLoopActionName();
        string GetExpandActionName();
        string GetExpandSoundName(int iconIndex);
        string GetLoopName(int iconIndex);
        string GetExpandName(int iconIndex, int rowIndex);
    }
}
