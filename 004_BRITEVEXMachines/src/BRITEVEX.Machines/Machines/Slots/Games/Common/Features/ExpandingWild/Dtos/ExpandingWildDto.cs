/*
 * Describes one expanding wild: the icon that plays the expansion, and a map of each reel icon it
 * replaces.
 */
using System.Collections.Generic;

using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.ExpandingWild.Dtos
{
    public class ExpandingWildDto
    {
        public ReelLinePositionIconInfo ExpandingIcon;
        /// <summary>
        /// Each key is built with the icon id the cell held before replacement. Each value is the
        /// icon the spin response reports at that same cell.
        /// </summary>
        public Dictionary<ReelLinePositionIconInfo, ReelLinePositionIconInfo> ReplacedIconFromTo;

        public ExpandingWildDto(ReelLinePositionIconInfo expandingIcon, 
            Dictionary<ReelLinePositionIconInfo, ReelLinePositionIconInfo> replacedIconFromTo)
        {
            this.ExpandingIcon = expandingIcon;
            this.ReplacedIconFromTo = replacedIconFromTo;
        }
    }
}
