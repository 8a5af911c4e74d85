/*
 * Builds timed action plans for starting and stopping this game's reels, plus an animation system
 * for its icons. ReelsAction schedules one discrete action per reel in sequence, but gathers
 * adjacent super-symbol reels into one parallel group. The start plan runs that schedule next to
 * an open-ended wait, which ends when the engine reports every reel accelerated. The stop plan
 * stops each reel on its target icons and waits for the slot-stopped event, blinking bonus icons
 * as reels land. Engine event handlers remove themselves once done.
 */
using ReelsEngine.BaseGame.Config;
using ReelsEngine;
using ReelsEngine.BaseGame;
using Evtero.Actions;
using Evtero.Scene;
using Evtero;
using Evtero.Ext;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRITEVEX.Machines.Slots.Games.Game312
{
    public static class GiantWolfActionPlans
    {
        public static class Spin
        {
            #region Start Spin

            /// <summary>
            /// Walks the reels in order. A super-symbol reel followed by another super-symbol reel
            /// gets zero delay and is held in actionsSuperSymbol. The last reel of such a run gets
            /// the normal delay, and the held actions are handed over as one ParallelAction. For
            /// example, with 5 reels and super-symbol reels {1,2,3}, reel 0 is scheduled alone and
            /// reels 1 to 3 are grouped when reel 3 is reached.
            /// </summary>
            private static AbstractIntervalAction ReelsAction(int reelsCount, int reelsDelay, int[] superSymbolReels, Action<int> reelsNumberChange)
            {
                List<AbstractIntervalAction> actions = new List<AbstractIntervalAction>();
                List<AbstractIntervalAction> actionsSuperSymbol = new List<AbstractIntervalAction>(superSymbolReels.Length);
                for (int i = 0; i < reelsCount; i++)
                {
                    if (superSymbolReels.Contains(i))
                    {
                        if (superSymbolReels.Contains(i + 1))
                            actionsSuperSymbol.Add(SingleReelAction(i, 0, reelsNumberChange));
                        else
                        {
                            actionsSuperSymbol.Add(SingleReelAction(i, reelsDelay, reelsNumberChange));
                            actions.Add(new ParallelAction(actionsSuperSymbol));
                            actionsSuperSymbol.Clear();
                        }
                    }
                    else
                        actions.Add(SingleReelAction(i, reelsDelay, reelsNumberChange));
                }

                return new SequenceAction(actions);
            }

            /// <summary>
            /// The action is built with the delay and the reel index as parameters, and ValueChange
            /// hands the reel index to the callback.
            /// </summary>
            private static AbstractIntervalAction SingleReelAction(int reel, int delay, Action<int> reelsNumberChange)
            {
                var action = new DiscreteAction<int>().WithParameters(delay, reel);
                action.ValueChange += reelsNumberChange;
                return action;
            }

            private static AbstractIntervalAction WaitForAccelerateReels(ReelEngine engine, int delay, Vector2D velocity, int accelerationTime, int[] superSymbolReels)
            {
                AbstractIntervalAction reelsAction = ReelsAction(engine.ReelConfig.ReelCount, delay, superSymbolReels, reel =>
                {
                    engine.Start(reel, velocity, accelerationTime);
                });

                // The wait has no finite duration; it is finished by wait.End() in the
                // acceleration handler below.
                var wait = new EmptyAction { Duration = float.NegativeInfinity };

                // Holds one set bit per reel; for example, 5 reels give binary 11111, which is 31.
                // Each accelerated reel clears its bit.
                var reelAccelerateMask = (1 << engine.ReelConfig.ReelCount) - 1;

                // Declared before it is assigned so the lambda can unsubscribe itself.
                Action<int> onReelAccelerated = null;
                onReelAccelerated = reel =>
                {
                    reelAccelerateMask &= ~(1 << reel);
                    // A repeated event for a reel whose bit is already cleared leaves the mask
                    // unchanged, so the wait ends only once every reel has reported.
                    if (reelAccelerateMask == 0)
                    {
                        wait.End();
                        engine.ReelAccelerated -= onReelAccelerated;
                    }
                };

                engine.ReelAccelerated += onReelAccelerated;
                return new ParallelAction(wait, reelsAction);
            }

            public static AbstractIntervalAction SpinStart(ReelEngine engine, int delay, Vector2D velocity, int accelerationTime, int[] superSymbolReels)
            {
                return WaitForAccelerateReels(engine, delay, velocity, accelerationTime, superSymbolReels);
            }

            #endregion

            public static AbstractIntervalAction RegularSpinStop(ReelEngine engine, int delay, int[] superSymbolReels, List<List<int>> viewReels, IAnticipationConfig config, IReelSoundModel sounds, int bonusIconId)
            {
                // Holds the row of the bonus icon on each reel, or -1 where the reel has none. For
                // example, reels [[3,9,1],[9,2,2]] with bonus 9 give [1, 0].
                var bonusIconIndexes = viewReels.Select(t => t.IndexOf(bonusIconId)).ToList();
                // WaitForSlotStop subscribes its handlers as soon as this plan is built, not when
                // it runs, so it catches every stop event triggered by the stop schedule.
                return new SequenceAction(new List<AbstractIntervalAction>
                {
                    ReelsAction(engine.ReelConfig.ReelCount, delay, superSymbolReels, reel => engine.Stop(reel, viewReels[reel])),
                    WaitForSlotStop(engine, bonusIconIndexes, bonusIconId, config, sounds)
                }, true);
            }

            #region Stop Spin

            public static AbstractIntervalAction WaitForSlotStop(ReelEngine engine, List<int> bonusIcons, int bonusIconId, IAnticipationConfig config, IReelSoundModel sounds)
            {
                var wait = new WaitAction();

                // A change of reel direction is the cue for that reel's stop sound; reels without
                // a sound are skipped.
                Action<int> playStopReelSound = reel =>
                {
                    BaseSoundSceneObject sound = sounds.GetStopReelSound(reel);
                    if (sound == null)
                        return;

                    sound.Play();
                };

                // When a reel lands with a bonus icon and ShowBlink judges a win still reachable,
                // that icon gets "twink" and the reel's anticipator sound plays.
                Action<int> onReelStopped = reel =>
                {
                    ChangeBonusIconState(engine, ShowBlink(bonusIcons, reel, bonusIconId, config), bonusIconId, reel, "twink", sounds);
                };

                Action onSlotStoped = null;
                // Once the whole slot stops, each reel holding a bonus icon goes back to
                // "default", the wait is released and all three handlers unsubscribe. The loop
                // indexes bonusIcons up to ReelCount, so viewReels must have one list per reel.
                onSlotStoped = () =>
                {
                    for (int i = 0; i < engine.ReelConfig.ReelCount; i++)
                    {
                        ChangeBonusIconState(engine, bonusIcons[i] >= 0, bonusIconId, i, "default");
                    }
                    wait.Skip = true;
                    engine.ReelDirectionChange -= playStopReelSound;
                    engine.ReelStoped -= onReelStopped;
                    engine.SlotsStoped -= onSlotStoped;
                };

                engine.ReelDirectionChange += playStopReelSound;
                engine.ReelStoped += onReelStopped;
                engine.SlotsStoped += onSlotStoped;

                return wait;
            }

            /// <summary>
            /// A win counts as reachable when the reels after lastReel plus the bonus icons on
            /// reels 0..lastReel reach MinIconsForWin. For a reel strictly between the first and
            /// the last, lastReel becomes Length-2. For example, with Length 5, MinIconsForWin 3
            /// and bonusIcons [0,2,-1,1,-1], reel 1 gives 5-4+3 = 4 &gt;= 3, which is true.
            /// bonusIconId must be listed in AnticipationIcons.
            /// </summary>
            private static bool ShowBlink(List<int> bonusIcons, int reel, int bonusIconId, IAnticipationConfig config)
            {
                if (bonusIcons[reel] < 0)
                    return false;

                var bonusIndex = Array.IndexOf(config.AnticipationIcons, bonusIconId);
                var lastReel = reel;
                if (reel > 0 && reel < config.AnticipationReels[bonusIndex].Length - 1)
                    lastReel = config.AnticipationReels[bonusIndex].Length - 2;
                return (config.AnticipationReels[bonusIndex].Length - (lastReel + 1) + bonusIcons.Take(lastReel + 1).Count(p => p >= 0)) >= config.MinIconsForWin[bonusIndex];
            }

            /// <summary>
            /// Only the first component of the reel's bonus icon receives the state, and only if
            /// that component is a SceneObject. When sounds are passed, the anticipator sound also
            /// plays.
            /// </summary>
            private static void ChangeBonusIconState(ReelEngine engine, bool hasIconOnReel, int bonusIconId, int reel, string state, IReelSoundModel sounds = null)
            {
                if (!hasIconOnReel)
                    return;

                SceneObject icon = engine.IconModel.Icon(reel, bonusIconId, false);
                var so = icon.Components.All[0] as SceneObject;
                if (so != null)
                    so.PostStateMachineEvent(state);
                if (sounds != null)
                    PlayAnticipatorSound(bonusIconId, reel, sounds);
            }

            private static void PlayAnticipatorSound(int bonusIconId, int reel, IReelSoundModel sounds)
            {
                var sound = sounds.GetAnticipatorSound(reel, bonusIconId);
                if (sound != null)
                    sound.Play();
            }

            #endregion
        }
    }
    /// <summary>
    /// Animates icons and prefers a complex render-target icon for a draw index over the plain reel
    /// icon. A render target's paired state-machine object is shown while its icon animates, then
    /// reset to "default" and hidden when animation stops.
    /// </summary>
    public class GiantWolfAnimationSystem : ReelsEngine.Systems.AnimationSystem
    {
        private readonly GiantWolfIconModel _iconModel;

        public GiantWolfAnimationSystem(Evtero.Entities.Engine engine, IIconModel iconModel) : base(engine, iconModel)
        {
            // The cast throws unless the icon model is a GiantWolfIconModel.
            _iconModel = (GiantWolfIconModel)iconModel;
        }

        protected override SceneObject GetSceneIcon(int reelIndex, int drawIndex)
        {
            return _iconModel.GetComplexRenderTargetIcon(drawIndex) ?? _iconModel.Icon(reelIndex, drawIndex, true);
        }

        protected override void StartAnimations(SceneObject sceneIcon, Evtero.Entities.Entity[] entities, AbstractIntervalAction action)
        {
            var rend = sceneIcon as RenderTargetSceneObject;
            if (rend != null)
            {
                _iconModel.StateMachines[rend].Visible = true;

            }
            base.StartAnimations(sceneIcon, entities, action);
        }

        public override void StopAllAnimations()
        {
            // Resets and hides every paired object, not only the ones animating, before the base
            // class stops its animations.
            foreach (var sr in _iconModel.StateMachines.Values)
            {
                sr.PostStateMachineEvent("default");
                sr.Visible = false;
            }
            base.StopAllAnimations();
        }

        protected override void StopAnimations(SceneObject sceneIcon, Evtero.Entities.Entity[] entities, AbstractIntervalAction action)
        {
            var rend = sceneIcon as RenderTargetSceneObject;
            if (rend != null)
            {
                var so =_iconModel.StateMachines[rend];
                so.PostStateMachineEvent("default");
                so.Visible = false;
            }
            base.StopAnimations(sceneIcon, entities, action);
        }
    }
}
