/*
 * Describes an expanding-icon feature result. The model DTO holds one ExpandingIconFeatureInfo per
 * entry, and each entry pairs the reel and icon id that triggered it with the icon positions it
 * covers.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Dto.ExpandingIcon
{
    public class ExpandingIconFeatureModelDto : IFeatureModelDto, IFeatureViewDto
    {
        public readonly ExpandingIconFeatureInfo[] WildReelInfos;

        public ExpandingIconFeatureModelDto(ExpandingIconFeatureInfo[] wildReelInfos)
        {
            WildReelInfos = wildReelInfos;
        }
    }

    public class ExpandingIconFeatureInfo
    {
        public readonly ReelIconInfo TriggerReelIconInfo;
        /// <summary>
        /// The array reference is stored as passed, not copied.
        /// </summary>
        public readonly int[] IconsPositions;

        public ExpandingIconFeatureInfo(ReelIconInfo triggerReelIconInfo, int[] iconsPositions)
        {
            TriggerReelIconInfo = triggerReelIconInfo;
            IconsPositions = iconsPositions;
        }
    }
}
