/*
 * Two twink presenters that differ only in the per-reel trigger they react to. One animates on a
 * reel's direction change (bounce) and the other when the reel stops. The other trigger returns an
 * empty action, and an unrecognised trigger throws ArgumentException. The action source calls each
 * presenter for both per-reel sets of every reel, so each reel animates under only one of those
 * sets.
 */
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Component;
using Evtero.Actions.Interval;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using System;
using Evtero.Actions;

namespace BRITEVEX.Machines.Slots.Games.Common.Anticipation.Presenter.Twink
{
    /// <summary>
    /// Дрожание иконок с анимацией
    /// </summary>
    public class TwinkOnBounceAnticipatorReelPresenter: TwinkAnticipatorReelPresenterBase
    {
        /// <summary>
        /// The defaults match the base class: the pattern keys resources by reel and icon, and a
        /// null id list accepts every anticipator.
        /// </summary>
        public TwinkOnBounceAnticipatorReelPresenter(
            string anticipatorPattern = "twink_reel_{2}_iconid_{3}", 
            int[] anticipatorsIds = null) : base(anticipatorPattern, anticipatorsIds)
        {
        }

        /// <summary>
        /// Runs the icon animation on the bounce set and returns an empty action on the stopped set
        /// for the same reel.
        /// </summary>
        public override AbstractIntervalAction EachReelAnim(int gameFieldIndex, int stoppedReelIndex, IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext, ReelEventTrigger reelEventTrigger)
        {
            switch(reelEventTrigger)
            {
                case ReelEventTrigger.ReelDirectionChange:
                    return EachReelAnimInternal(gameFieldIndex, stoppedReelIndex, featureBuilderViewInfo, actionFeatureContext);
                    
                case ReelEventTrigger.ReelStoped:
                   return new EmptyIntervalAction();
                   
                default:
                    throw new ArgumentException($"Incorrect ReelEventTrigger. Please configure it properly");
            }
        }
    }
    
    /// <summary>
    /// Дрожание иконок с анимацией
    /// </summary>
    public class TwinkOnStopAnticipatorReelPresenter: TwinkAnticipatorReelPresenterBase
    {
        /// <summary>
        /// Takes the same constructor defaults as the bounce variant, so the two classes can be
        /// swapped without changing resource keys.
        /// </summary>
        public TwinkOnStopAnticipatorReelPresenter(
            string anticipatorPattern = "twink_reel_{2}_iconid_{3}", 
            int[] anticipatorsIds = null) : base(anticipatorPattern, anticipatorsIds)
        {
        }

        /// <summary>
        /// Returns an empty action on bounce and runs the icon animation when the reel stops, so
        /// the hide and show icon events fire only after the reel has settled.
        /// </summary>
        public override AbstractIntervalAction EachReelAnim(int gameFieldIndex, int stoppedReelIndex, IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext, ReelEventTrigger reelEventTrigger)
        {
            switch(reelEventTrigger)
            {
                case ReelEventTrigger.ReelDirectionChange:
                    return new EmptyIntervalAction();
                    
                case ReelEventTrigger.ReelStoped:
                    return EachReelAnimInternal(gameFieldIndex, stoppedReelIndex, featureBuilderViewInfo, actionFeatureContext);
                    
                default:
                    throw new ArgumentException($"Incorrect ReelEventTrigger. Please configure it properly");
            }
        }
    }
}
