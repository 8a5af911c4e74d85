/*
 * Plays the stop-order sound when a reel stops rather than on its bounce. The stop trigger
 * delegates to the inherited EachReelAnimInternal, the direction-change trigger returns a
 * zero-length empty action, and any other trigger value throws ArgumentException.
 */
using System;
using Evtero.Actions.Interval;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Component;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Anticipation.Presenter.StoppedOrderReelSound
{
    public class StoppedOrderReelSoundOnStopAnticipatorPresenter : StoppedOrderReelSoundAnticipatorPresenterBase
    {
        /// <summary>
        /// With params, callers can list anticipator ids directly; when none are given the array is
        /// empty, not null.
        /// </summary>
        public StoppedOrderReelSoundOnStopAnticipatorPresenter(params int[] anticipatorsIds) : base(anticipatorsIds)
        {
        }

        public override AbstractIntervalAction EachReelAnim(int gameFieldIndex, int stoppedReelIndex,
            IFeatureBuilderViewInfo featureBuilderViewInfo,
            IActionFeatureContext actionFeatureContext, ReelEventTrigger reelEventTrigger)
        {
            switch (reelEventTrigger)
            {
                case ReelEventTrigger.ReelDirectionChange:
                    // The bounce produces a zero-length action, so the sound fires only once the
                    // reel has stopped.
                    return new EmptyIntervalAction(0);
                    
                case ReelEventTrigger.ReelStoped:
                    return EachReelAnimInternal(gameFieldIndex, stoppedReelIndex, featureBuilderViewInfo, actionFeatureContext);
                    
                default:
                    // Any trigger value other than the two handled ones fails here with
                    // ArgumentException.
                    throw new ArgumentException("Incorrect ReelEventTrigger. Please configure it properly");
            }
        }

    }
}
