/*
 * Examines each configured reel's visible column for the longest stacked run of a given wild icon
 * and decides whether that reel nudges up, nudges down or stays put. View reels come from the
 * optional provider when one is given, and otherwise from the context's current view reels. The
 * result is a NudgingWildFeatureDto holding per-reel info and two aggregate flags, and the view
 * dto is that same object.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.NudgingWild;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.ReelSegmentation;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.NudgingWild
{
    public class NudgingWildFeatureDataBuilder : FeatureDataBuilderBase
    {
        /// <summary>
        /// One entry per reel to inspect, giving its reel index and icon id; entries keep their
        /// order in the resulting reel infos.
        /// </summary>
        private readonly ReelIconInfo[] _wildIconsPerReel;
        private readonly INudgingViewReelProvider _nudgingViewReelProvider;
        public NudgingWildFeatureDataBuilder(ReelIconInfo[] iconIndexes, INudgingViewReelProvider nudgingViewReelProvider = null)
        {
            _wildIconsPerReel = iconIndexes;
            _nudgingViewReelProvider = nudgingViewReelProvider;
        }
        public override IFeatureModelDto CustomCalculateModelDto(IResponseFeatureContext featureContext)
        {
            // With a provider, the reels it returns replace the current view reels from the
            // response.
            var viewReels = _nudgingViewReelProvider != null ? _nudgingViewReelProvider.GetViewReels(featureContext) : featureContext.GetCurrentViewReels();
            return CalculateNudgingWildDto(viewReels);
        }

        public override IFeatureViewDto CustomCalculateViewDto(IFeatureModelDto featureModelDto)
        {
            return (IFeatureViewDto)featureModelDto;
        }

        protected virtual IFeatureModelDto CalculateNudgingWildDto(IReadOnlyList<IReadOnlyList<int>> viewReels)
        {
            var reelInfos = new NudgingWildReelInfo[_wildIconsPerReel.Length];
            var hasAnyNudgingSequences = false;
            // The first flag starts false and is or-ed, while this one starts true and is and-ed.
            // States [Up, None] give true and false, and an empty icon array gives false and true.
            var hasAnyExpandingSequences = true;
            for (var i = 0; i < _wildIconsPerReel.Length; i++)
            {
                var reelIndex = _wildIconsPerReel[i].ReelIndex;
                var iconId = _wildIconsPerReel[i].IconId;

                // ReelIndex must be a valid index into viewReels.
                var reelTape = viewReels[reelIndex];
                var reelAnimInfo = GetReelNudgingType(reelTape, iconId);

                hasAnyNudgingSequences = hasAnyNudgingSequences || reelAnimInfo.NudgingState != NudgingState.None;
                hasAnyExpandingSequences = hasAnyExpandingSequences && reelAnimInfo.NudgingState != NudgingState.None;

                reelInfos[i] = new NudgingWildReelInfo(reelIndex, iconId, reelAnimInfo);
            }
            var nudgingWildDto = new NudgingWildFeatureDto(reelInfos
                , hasAnyNudgingSequences
                , hasAnyExpandingSequences);
            return nudgingWildDto;
        }

        private ReelAnimDataContainer GetReelNudgingType(IReadOnlyList<int> tape, int iconIndex)
        {
            var expandingType = NudgingState.None;
            var animIndex = -1; // Animation request for each specific position in the wide icon

            // The cast requires the tape to be a List<int> instance.
            var iconSequenceInfo = SegmentExaminator.FindMaxStackedSequence((List<int>)tape, iconIndex);
            if (ReelSegmentationUtils.IsReelExpanding(iconSequenceInfo, tape.Count))
            {
                // A run located at the start maps to NudgingUp and any other location to
                // NudgingDown. animIndex is the run length minus one, so a run of 2 gives 1 and
                // the action source plays "anim_up_1" or "anim_down_1".
                expandingType = iconSequenceInfo.Location == SegmentLocation.Start ? NudgingState.NudgingUp : NudgingState.NudgingDown;
                animIndex = iconSequenceInfo.Length - 1;
            }
            return new ReelAnimDataContainer(expandingType, animIndex);
        }
    }
}
