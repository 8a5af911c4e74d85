/*
 * Holds the multiplier sticky wild positions for one spin. The same object serves as model and
 * view DTO, and the multiplier action source reads its entries by position index.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.StickyIcon;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.StickyWild.StickyWildMultiplier
{
    public class StickyWildMultiplierFeatureModelDto : IFeatureModelDto, IFeatureViewDto
    {
        public readonly IconStickyPositionStateWithMultiplier[] StickyIconsPosition;
        public StickyWildMultiplierFeatureModelDto(IconStickyPositionStateWithMultiplier[] stickyIconsPosition)
        {
            StickyIconsPosition = stickyIconsPosition;
        }
    }
}
