/*
 * Runs the shared background show and hide step when a reel stops, and ignores direction changes.
 * It mirrors the bounce variant with the two cases swapped, so the same data produces background
 * changes later in the spin. Any other trigger value throws.
 */
using System;
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Component;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Anticipation.Presenter.Background
{
    public class BackgroundOnStopAnimationAnticipatorPresenter : BackgroundAnimationAnticipatorPresenterBase
    {
        public BackgroundOnStopAnimationAnticipatorPresenter(int[] anticipatorsIds = null, IReadOnlyList<string> anticipaterPatterns = null, bool isBackgroundHolderUsage = false) 
            : base(anticipatorsIds, anticipaterPatterns, isBackgroundHolderUsage)
        {
        }

        protected override void GetAnimByReel(
            int gameFieldIndex, 
            int reelIndex, 
            IFeatureBuilderViewInfo featureBuilderViewInfo, 
            IActionFeatureContext actionFeatureContext, 
            ReelEventTrigger reelEventTrigger)
        {
            switch (reelEventTrigger)
            {
                case ReelEventTrigger.ReelDirectionChange:
                    // Direction changes are accepted but deliberately do nothing, so that the
                    // background switches only once per reel.
                    break;
                case ReelEventTrigger.ReelStoped:
                    GetAnimByReelInternal(gameFieldIndex, reelIndex, featureBuilderViewInfo, actionFeatureContext);
                    break;
                default:
                    // An unhandled trigger fails immediately instead of leaving backgrounds
                    // unchanged without notice.
                    throw new ArgumentException("Incorrect ReelEventTrigger. Please configure it properly");
            }
        }
    }
}
