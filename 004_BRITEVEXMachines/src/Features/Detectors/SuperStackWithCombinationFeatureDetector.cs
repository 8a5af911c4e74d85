/*
 * Detects super stack icons that also take part in a winning combination. It first checks the
 * current view reels for any of the given icon ids, then looks for overlap between those icons'
 * positions and each combination's icons.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.Networking.Infos;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Builders.FlyIcons;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Detectors
{
    public class SuperStackWithCombinationFeatureDetector : FeatureDetectorBase
    {
        private readonly int[] _superStackIconIds;
        private readonly IReelLineIconInfoProvider _reelLineIconInfoProvider;
        
        public SuperStackWithCombinationFeatureDetector(int[] superStackIconIds)
        {
            _superStackIconIds = superStackIconIds;
            // The provider is created here rather than passed in, so every instance uses
            // CustomReelLinePositionIconInfoProvider.
            _reelLineIconInfoProvider = new CustomReelLinePositionIconInfoProvider();
        }

        protected override bool CustomDetect(IResponseFeatureContext featureContext)
        {
            // && skips the provider lookup and the combination scan when the reels hold none of
            // the ids.
            return ReelsProbe.DoReelsContainSymbolWithIndex(featureContext.GetCurrentViewReels(), _superStackIconIds) && IsIncludesWinLineSuperStackIcons(featureContext);
        }

        private bool IsIncludesWinLineSuperStackIcons(IResponseFeatureContext featureContext)
        {
            IReadOnlyList<ReelLinePositionIconInfo> superStackReelLinePositionIconInfos = _reelLineIconInfoProvider.GetReelLinePositionIconInfos(_superStackIconIds, featureContext);

            foreach (CombinationInfo combinationInfo in featureContext.CurrentResponse.Combination.GetAll())
            {
                // Intersect without a comparer uses default equality. For
                // ReelLinePositionIconInfo, that means game field, reel, line, position and icon
                // id must all match.
                if (combinationInfo.Icons.Intersect(superStackReelLinePositionIconInfos).Any())
                {
                    return true;
                }
            }

            return false;
        }
    }
}
