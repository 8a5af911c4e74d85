/*
 * Carries two lists of icon locations for a wild-reel feature. The class serves as both the
 * feature's model DTO and its view DTO.
 */
using System.Collections.Generic;

using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Dto.WildReel
{
    public class WildReelFeatureDto : IFeatureModelDto, IFeatureViewDto
    {
        public List<IconLocation> WildReelsLocations { get; set; }

        public List<IconLocation> WildStaticReelsLocations { get; set; }
    }
}
