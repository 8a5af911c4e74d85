/*
 * Makes the stopped-reel sound anticipator play only on a reel's direction change (bounce) and
 * return an empty action when that reel stops.
 */
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Component;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Data;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Presenter.Base;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using Evtero.Actions.Interval;
using Evtero.Scene.V3;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Config;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Logic;
using BRITEVEX.Machines.Slots.Games.Common.GameFieldPresenter;
using BRITEVEX.Machines.Slots.Games.Common.GameFieldPresenter.Resource;
using BRITEVEX.Machines.Slots.Games.Common.GameFieldView.Position;
using Linq.Extras;
using System;
using Evtero.Actions;

namespace BRITEVEX.Machines.Slots.Games.Common.Anticipation.Presenter.StoppedReelSound
{
    public class StoppedReelSoundOnBounceAnticipatorPresenter : StoppedReelSoundAnticipatorPresenterBase
    {
        public StoppedReelSoundOnBounceAnticipatorPresenter(int[] anticipatorsIds) : base(anticipatorsIds)
        {
        }
        
        /// <summary>
        /// The action source calls this for both per-reel sets of every reel, so the empty action
        /// on ReelStoped limits the sound to the bounce set. Any trigger value other than these two
        /// throws ArgumentException, so adding a new ReelEventTrigger member means adding a case
        /// here.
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
}
