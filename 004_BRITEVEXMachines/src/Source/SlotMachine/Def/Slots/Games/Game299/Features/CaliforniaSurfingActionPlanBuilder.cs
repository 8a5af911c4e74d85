/*
 * Wraps the regular wild plan builder so that reel stops wait for surfing animations. Both the
 * anticipated and the regular stop plans begin with a wait. The wait asks the feature component
 * which reels in the view hold wild stacks and delays for the animation length it reports. With no
 * such reels it is an empty action. Every start-spin plan begins by hiding the surfing animation
 * before the base start plan runs.
 */
#region using

using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Games.Common;

#endregion

namespace BRITEVEX.Machines.Slots.Games.Game299
{
    internal class CaliforniaSurfingActionPlanBuilder : RegularWildActionPlanBuilder
    {
        private readonly CaliforniaSurfingSpinsFeatureComponent _surfingFeatureComponent;

        public CaliforniaSurfingActionPlanBuilder(ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer, FastString animationName, IReelAnimationActivator anticipatorActivator, IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator, List<int> wildIcons, List<int> scatterIcons, IWildEnumerator wildEnumerator, CaliforniaSurfingSpinsFeatureComponent californiaSurfingSpinsFeatureComponent) : base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, scatterIcons, wildEnumerator)
        {
            _surfingFeatureComponent = californiaSurfingSpinsFeatureComponent;
        }

        public override AbstractIntervalAction BuildStopAnticipatedSpinPlan(List<List<int>> viewReels, IAnticipationConfig config, ISpinConfig spinConfig, IReelSoundModel sounds)
        {
            
            // The wait is built from the same view reels as the stop plan, so it covers exactly
            // the wild stacks that this stop will show.
            return new SequenceAction(BuildWaitSurfingAction(viewReels), base.BuildStopAnticipatedSpinPlan(viewReels, config, spinConfig, sounds));
        }

        public override AbstractIntervalAction BuildStopRegularSpinPlan(List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            return new SequenceAction(BuildWaitSurfingAction(viewReels), base.BuildStopRegularSpinPlan(viewReels, config, sounds));
        }
        
        public override AbstractIntervalAction BuildStartSpinPlan(ISpinConfig config, IReelSoundModel sounds, IAnticipationConfig anticipatorConfig)
        {
            // Hiding first means a surfing animation left from the previous spin is cleared before
            // the reels start moving.
            return new SequenceAction(BuildStopSerfingAnimations(), base.BuildStartSpinPlan(config, sounds, anticipatorConfig));
        }

        private AbstractIntervalAction BuildWaitSurfingAction(IEnumerable<List<int>> viewReels)
        {
            // The reels are computed once and used both to decide whether to wait and to ask for
            // the duration.
            var wildReels = _surfingFeatureComponent.FindWildsStackReels(viewReels);
            if (wildReels.Any())
            {
                var duration = _surfingFeatureComponent.GetSlotAnimationuDration(wildReels);
                return ActionPlans.Delay(duration);
            }
            return new EmptyAction();
        }

        public AbstractIntervalAction BuildStopSerfingAnimations()
        {
            return new FuncAction(() => { _surfingFeatureComponent.HideSurfingAnimation(); }, true);
        }
    }
}
