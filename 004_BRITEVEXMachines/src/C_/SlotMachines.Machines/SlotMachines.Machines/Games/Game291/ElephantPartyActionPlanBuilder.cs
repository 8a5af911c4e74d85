/*
 * Builds the sound part of the win presentation for one slot game and stops the last line sound
 * when a new spin starts. GetStartLineSoundAction plays the shared winning-lines sound when the
 * first animation entry has lines, then appends, for each later entry with icons, a stop, play and
 * wait sequence from GetSingleLinesSoundActionList. That list records the last sound it queued in
 * lastWinLineSound, and BuildStartSpinPlan reads that field to put a stop in front of the spin
 * plan. The field is written when plans are built, not when they play.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Games.Game291
{
    internal class ElephantPartyActionPlanBuilder : RegularWildActionPlanBuilder
    {
        /// <summary>
        /// Sound queued last by the most recent plan build. Each new line entry stops it before
        /// playing its own, and a new spin stops it first. It stays null until a line entry with
        /// icons has been built.
        /// </summary>
        private BaseSoundSceneObject lastWinLineSound;

        public ElephantPartyActionPlanBuilder(
            ReelEngine engine,
            ILineModel lineModel,
            IReelsLinesObject lineRenderer,
            FastString animationName,
            IReelAnimationActivator anticipatorActivator,
            IReelAnimationActivator wildActivator,
            IReelAnimationActivator featureActivator,
            List<int> wildIcons,
            List<int> scatterIcons, IWildEnumerator wildEnumerator)
            : base(
                engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator,
                wildIcons, scatterIcons, wildEnumerator)
        {
        }

        protected override AbstractIntervalAction GetStartLineSoundAction(AnimationLinesData data, ISpinConfig config, IReelSoundModel sounds)
        {
            var result = new List<AbstractIntervalAction>();

            if (data[0].LinesBatch.Count > 0)
            {
                result.AddRange(RegularWildActionPlans.Sounds.GetWinningLinesSoundAction(config.BlinkDuration, config.BlinkIterations, sounds, false));
            }

            result.AddRange(GetSingleLinesSoundActionList(engine, data, animationName, config.BlinkDuration, config.BlinkIterations, WildIcons));

            // With no winning lines and no icon batches the list is empty, and an EmptyAction
            // takes the place of the sequence.
            if (result.Count > 0)
            {
                return new SequenceAction(result);
            }
            else
            {
                return new EmptyAction();
            }
        }

        public override AbstractIntervalAction BuildStartSpinPlan(ISpinConfig config, IReelSoundModel sounds, IAnticipationConfig anticipatorConfig)
        {
            var action = base.BuildStartSpinPlan(config, sounds, anticipatorConfig);

            if (lastWinLineSound != null)
            {
                return new SequenceAction(ActionPlans.Sounds.Stop(lastWinLineSound), action);
            }

            return action;
        }

        private IEnumerable<AbstractIntervalAction> GetSingleLinesSoundActionList(ReelEngine engine, AnimationLinesData animationData, FastString animation, float blinkDuration, int blinkIterations, List<int> wildIcons)
        {
            var result = new List<AbstractIntervalAction>();

            // Entry 0 is covered by the shared winning-lines sound, so only entries from index 1
            // get their own sound.
            for (var i = 1; i < animationData.Count; i++)
            {
                if (animationData[i].IconsBatch.Count > 0)
                {
                    var duration = 0f;

                    foreach (var index in animationData[i].IconsBatch)
                    {
                        if (index.IsAnimated)
                        {
                            // The longest animation among the entry's animated icons sets how long
                            // its sound runs. Icons are looked up on reel 0 by drawable index.
                            var singleCoinSO = engine.IconModel.Icon(0, index.DrawableIndex, true);

                            AbstractIntervalAction action;

                            if (singleCoinSO != null && singleCoinSO.Actions.TryGetValue(animation, out action) && action.Duration > duration)
                            {
                                duration = action.Duration;
                            }
                        }
                    }

                    // Falls back to one blink cycle when no animated icon gave a positive
                    // duration, so a batch with no matching animation still waits before the next
                    // entry.
                    duration = duration > 0.0001f ? duration : ActionPlans.Line.Blink(null, blinkDuration, blinkIterations).Duration;
                    if (lastWinLineSound != null)
                    {
                        result.Add(ActionPlans.Sounds.Stop(lastWinLineSound));
                    }
                    // Prefers the first non-wild icon for the sound. For drawable indices [5, 2,
                    // 7] with 5 among the wild icons it picks 2, and an all-wild batch uses its
                    // first icon.
                    var iconIndex = animationData[i].IconsBatch.Select(p => p.DrawableIndex).Except(wildIcons).ToList();
                    var soundSceneObject = engine.IconModel.GetIconSound(iconIndex.Count > 0 ? iconIndex[0] : animationData[i].IconsBatch[0].DrawableIndex);
                    result.Add(ActionPlans.Sounds.Play(soundSceneObject));
                    result.Add(ActionPlans.Delay(duration));
                    lastWinLineSound = soundSceneObject;
                }
            }

            return result;
        }
    }
}
