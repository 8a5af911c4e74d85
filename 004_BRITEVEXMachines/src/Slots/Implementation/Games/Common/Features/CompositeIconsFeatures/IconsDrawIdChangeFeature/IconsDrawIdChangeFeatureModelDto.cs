/*
 * Carries the per-configuration icon replacements from the data builder to the action source,
 * serving as both model and view DTO.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.IconReplacement.Dtos;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.CompositeIconsFeatures.IconsDrawIdChangeFeature
{
    internal class IconsDrawIdChangeFeatureModelDto : IFeatureModelDto, IFeatureViewDto
    {
        /// <summary>
        /// Holds one entry per replacement configuration, in configuration order, and some entries
        /// may list no positions.
        /// </summary>
        public readonly List<IconReplacementDto> ReplaceIconsDtos;

        public IconsDrawIdChangeFeatureModelDto(List<IconReplacementDto> replaceIconsDtos)
        {
            ReplaceIconsDtos = replaceIconsDtos;
        }
    }
}
