/*
 * Runs the highlight comparison when a reel changes direction, that is on the bounce, and does
 * nothing when it stops. Any other trigger throws ArgumentException. Because GetAnimByReel runs
 * inside the action built by EachReelAnim, that exception surfaces when the action executes, not
 * when it is built.
 */
using System;
using Evtero.Actions.Interval;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Component;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Anticipation.Presenter.Highlight
{
    public class HighlightOnBounceAnimationAnticipatorPresenter : HighlightAnimationAnticipatorPresenterBase
    {
        public HighlightOnBounceAnimationAnticipatorPresenter(int[] anticipatorsIds = null, string[] reelPattern = null,
            bool isBackGroundOrintation = false) : base(anticipatorsIds, reelPattern, isBackGroundOrintation)
        {
        }

        protected override void GetAnimByReel(int gameFieldIndex, int reelIndex, IFeatureBuilderViewInfo featureBuilderViewInfo,
            IActionFeatureContext actionFeatureContext, ReelEventTrigger reelEventTrigger)
        {
            switch (reelEventTrigger)
            {
                case ReelEventTrigger.ReelDirectionChange:
                    GetAnimByReelInternal(gameFieldIndex, reelIndex, featureBuilderViewInfo, actionFeatureContext);
                    break;
                    
                case ReelEventTrigger.ReelStoped:
                    // Stopping changes nothing here; highlights shown on the bounce stay until a
                    // later reel's comparison or the end sequence hides them.
                    break;
                    
                default:
                    // Any trigger value other than the two handled ones fails here with
                    // ArgumentException.
                    throw new ArgumentException("Incorrect ReelEventTrigger. Please configure it properly");
            }
        }
    }
}
