/*
 * Wraps every expanding wild of one spin into a single DTO, which serves as both the feature's
 * model and its view.
 */
using System.Collections.Generic;

using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.ExpandingWild.Dtos
{   
    public class ExpandingWildModelDto : IFeatureModelDto, IFeatureViewDto
    {
        public readonly List<ExpandingWildDto> ExpandingWildDtos;

        public ExpandingWildModelDto(List<ExpandingWildDto> expandingWildDtos)
        {
            this.ExpandingWildDtos = expandingWildDtos;
        }
    }
}
