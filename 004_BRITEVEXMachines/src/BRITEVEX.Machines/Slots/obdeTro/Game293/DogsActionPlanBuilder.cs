/*
 * Builds game 293's action plans on top of RegularWildActionPlanBuilder and changes two of its
 * plans. Before the base free-spin line animation runs, a leading action walks the visible reels.
 * It pins each cell showing drawable index 2 as a sticky icon entity through the
 * ReelEngineExtension helpers, skipping cells that are already pinned. The start-of-line sound
 * plan is also rebuilt: a win sound plays for one line blink when lines won, then each later icon
 * batch plays one icon sound for as long as its longest matching icon animation.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Common.StickyIcons;
using Evtero;
using Evtero.Actions;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame;
using static ReelsEngine.BaseGame.ActionPlans;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;

namespace BRITEVEX.Machines.Slots.Games.Game293
{
    class DogsActionPlanBuilder : RegularWildActionPlanBuilder
    {        
        public DogsActionPlanBuilder(ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer, FastString animationName, IReelAnimationActivator anticipatorActivator, IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator, List<int> wildIcons, List<int> scatterIcons, IWildEnumerator wildEnumerator)
            : base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, scatterIcons, wildEnumerator)
        {
            
        }

        /// <summary>
        /// viewReels is read as reel index i and row j, so each entity is keyed by reel, line and
        /// drawable. Looking up an existing entity first keeps a cell pinned on an earlier free
        /// spin from being pinned twice. Only newly landed cells get a new entity and start the
        /// "repeated" animation.
        /// </summary>
        private void EngineOnSlotsStoped(List<List<int>> viewReels)
        {            
            for (int i = 0; i < viewReels.Count; i++)
            {                
                var reel = viewReels[i];
                for (int j = 0; j < reel.Count; j++)
                {
                    var icon = reel[j];
                    if (icon == 2 && engine.GetStickyIconEntity(i,j,icon) == null)
                    {
                        var entity = engine.CreateStickyIconEntity(i,j,icon);
                        engine.StartAnimation(entity,"repeated");
                    }
                }
            }
        }

        public override AbstractIntervalAction BuildFreeSpinsLineAnimation(List<ReelsEngine.BaseGame.ReelNetAPI.Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            // The lambda runs when this action plays as the first step of the sequence, ahead of
            // the base free-spin line animation.
            var fa = new FuncAction(()=>
                {
                    EngineOnSlotsStoped(viewReels);
                }, true);
            return new SequenceAction(fa, base.BuildFreeSpinsLineAnimation(winLines, viewReels, config, sounds));
        }

        protected override AbstractIntervalAction GetStartLineSoundAction(AnimationLinesData data, ISpinConfig config, IReelSoundModel sounds)
        {
            return BuildStartLineSoundAction(data,config,sounds);
        }

        private AbstractIntervalAction BuildStartLineSoundAction(AnimationLinesData data, ISpinConfig config, IReelSoundModel sounds)
        {
            // The steps collected here play in order as one SequenceAction. If no step is added,
            // an EmptyAction is returned instead.
            List<AbstractIntervalAction> animationDataActions = new List<AbstractIntervalAction>();
            if (data[0].LinesBatch.Count > 0)
            {
                // A blink action is built with a null target only to read its Duration, so the win
                // sound lasts exactly one line blink of config.BlinkDuration over
                // config.BlinkIterations.
                var blinkDuration = Line.Blink(null, config.BlinkDuration, config.BlinkIterations).Duration;
                animationDataActions.Add(Sounds.FadeStop(sounds.GetStartSpinSound()));
                animationDataActions.Add(Sounds.Play(sounds.GetWinSound()));
                animationDataActions.Add(Delay(blinkDuration));
                animationDataActions.Add(Sounds.Stop(sounds.GetWinSound()));
            }
            for (int index = 1; index < data.Count; index++)
            {
                if (data[index].IconsBatch.Count > 0)
                {
                    // This is the longest duration among the batch's animated icons that have an
                    // action under animationName. For example, durations 1.2 and 0.8 give a 1.2
                    // delay. A batch with no such action leaves 0, so its sound starts and stops
                    // at once.
                    var maxDuration = 0.0f;
                    foreach (IconIndex iconIndex in data[index].IconsBatch)
                    {
                        if (iconIndex.IsAnimated)
                        {
                            var viewIcon = engine.IconModel.Icon(0, iconIndex.DrawableIndex);
                            AbstractIntervalAction action;
                            if (viewIcon != null && viewIcon.Actions.TryGetValue(animationName, out action) &&
                                action.Duration > maxDuration)
                            {
                                maxDuration = action.Duration;
                            }
                        }
                    }

                    // A non-wild icon's sound is preferred: drawables [wild, 5, 7] give 5. A batch
                    // made only of wilds falls back to the drawable of its first entry.
                    List<int> list = (from p in data[index].IconsBatch select p.DrawableIndex).Except(WildIcons).ToList();
                    var firstDrawableId = list.Count > 0 ? list[0] : data[index].IconsBatch[0].DrawableIndex;
                    var sound = engine.IconModel.GetIconSound(firstDrawableId);
                    animationDataActions.Add(Sounds.Play(sound));
                    animationDataActions.Add(Delay(maxDuration));
                    animationDataActions.Add(Sounds.Stop(sound));
                }
            }
            if (animationDataActions.Count > 0)
            {
                return new SequenceAction(animationDataActions);
            }
            return new EmptyAction();
        }
    }
}
