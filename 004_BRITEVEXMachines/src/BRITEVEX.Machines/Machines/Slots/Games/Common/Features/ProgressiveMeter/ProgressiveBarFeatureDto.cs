/*
 * Holds the state of a progressive meter feature: the collected item and target ids, two progress
 * bars, and whether to show the fail character.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.ProgressiveMeter
{
    public class ProgressiveBarFeatureDto
    {
        public readonly int CollectingItemId;
        public readonly int TargetId;
        /// <summary>
        /// One bar tracks collected items and the other tracks spins. Both use the same
        /// ProgressiveBarInfo shape.
        /// </summary>
        public readonly ProgressiveBarInfo CollectingInfo;
        public readonly ProgressiveBarInfo SpinsInfo;
        public readonly bool ShowPersonageOfFail;

        public ProgressiveBarFeatureDto(
            int collectingItemId,
            int targetId,
            ProgressiveBarInfo collectingInfo,
            ProgressiveBarInfo spinsInfo, 
            bool showPersonageOfFail)
        {
            CollectingItemId = collectingItemId;
            TargetId = targetId;
            CollectingInfo = collectingInfo;
            SpinsInfo = spinsInfo;
            ShowPersonageOfFail = showPersonageOfFail;
        }
    }
}
