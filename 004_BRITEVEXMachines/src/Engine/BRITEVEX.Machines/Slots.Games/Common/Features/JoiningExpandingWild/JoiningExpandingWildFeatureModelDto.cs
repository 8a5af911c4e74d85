/*
 * Carries every wild info found for one spin; because it implements both dto interfaces, the data
 * builder returns it as the view dto and the action source casts it back.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.ExpandingIcon;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.JoiningExpandingWild {
    public class JoiningExpandingWildFeatureModelDto : IFeatureModelDto, IFeatureViewDto {
        public readonly JoiningExpandingWildFeatureInfo[] SlotsExpandingWildInfos;

        public JoiningExpandingWildFeatureModelDto(JoiningExpandingWildFeatureInfo[] slotsExpandingWildInfos) {
            SlotsExpandingWildInfos = slotsExpandingWildInfos;
        }
    }
}
