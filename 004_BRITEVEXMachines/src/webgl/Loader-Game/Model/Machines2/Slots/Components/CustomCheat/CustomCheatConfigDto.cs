/*
 * Plain data: an active flag and a list of integer arrays named ViewReels.
 */
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Components.CustomCheat
{
    internal class CustomCheatConfigDto
    {
        public bool IsActive;
        public List<int[]> ViewReels;
    }
}
