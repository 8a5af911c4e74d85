/*
 * Detects a full-height stack: the feature triggers when, on at least one configured reel, a
 * configured icon fills every visible position. The reel and icon pairing comes from ReelsIconInfo
 * and is matched by DetectReelsIconInfoOnViewReelsCommand, which uses DetectStackIcon as its
 * per-reel test.
 */
using System;
using Linq.Extras;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Predicates;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.ReelSegmentation;
using System.Collections.Generic;
using System.Linq;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Detectors.Icons
{
    public class FullReelIconStackFeatureDetector : FeatureDetectorBase
    {
        private readonly ReelsIconInfo[] _reelsIconInfos;

        public FullReelIconStackFeatureDetector(params ReelsIconInfo[] reelsIconInfos)
        {
            // Needs at least one reel and icon description; a null or empty array throws at
            // construction.
            if (reelsIconInfos == null || reelsIconInfos.Length == 0)
                throw new ArgumentException($"Parameter '{nameof(reelsIconInfos)}' can't be null or empty.");
            _reelsIconInfos = reelsIconInfos;
        }

        protected override bool CustomDetect(IResponseFeatureContext featureContext)
        {
            return new DetectReelsIconInfoOnViewReelsCommand(_reelsIconInfos, featureContext.GetCurrentViewReels(), DetectStackIcon).GetCommandResult();
        }

        private bool DetectStackIcon(IReadOnlyList<IReadOnlyList<int>> viewReels, int[] reelIndexes, int iconIndex)
        {
            var foundReel = false;
            foreach (var reelIndex in reelIndexes)
            {
                // Example: a reel showing [5, 5, 2] with icon 5 has a longest stack of 2, not 3,
                // so it fails. A reel showing [5, 5, 5] matches.
                var maxSequence = SegmentExaminator.FindMaxStackedSequence(viewReels[reelIndex].ToList(), iconIndex);
                foundReel = maxSequence.IsValid && maxSequence.Length == viewReels[reelIndex].Count;
                // Stops at the first matching reel. With no reel indexes the result stays false.
                if (foundReel)
                    break;
            }
            return foundReel;
        }
    }
}
