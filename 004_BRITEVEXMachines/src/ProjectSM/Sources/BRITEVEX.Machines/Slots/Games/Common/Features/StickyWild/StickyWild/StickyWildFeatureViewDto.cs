/*
 * Holds the sticky wild positions and their states for one spin. One object serves as both the
 * model DTO and the view DTO, so the data builder passes it through unchanged.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.StickyIcon;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.StickyWild
{
    public class StickyWildFeatureModelDto : IFeatureModelDto, IFeatureViewDto
    {
        public readonly IconStickyPositionState[] StickyIconsPosition;

        public StickyWildFeatureModelDto(IconStickyPositionState[] stickyIconsPosition)
        {
            StickyIconsPosition = stickyIconsPosition;
        }
    }
}
