/*
 * Extends the regular wild plan builder with a golden-wave feature on anticipated stops. When the
 * last reel shows the first configured wild, its row picks a state on the scene object named wild.
 * Once that state's enter action finishes, a separately pulsed activator turns each listed icon
 * gold reel by reel, from the last reel to the first. Meanwhile the stop plan waits for the wave's
 * show state to end and then posts a default event. The constructor slows the show action, and
 * BuildBecomeGoldAction scales the transitions so the two spans fit together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Events;
using Evtero.Scene;
using Evtero.States;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Games.Game297
{
    public class KingGoldActionPlanBuilder : RegularWildActionPlanBuilder
    {
        /// <summary>
        /// Wild-feature state id per wild row; row 2 gives anim_2.
        /// </summary>
        private const string AnimStateTemplate = "anim_{0}";
        private const string ShowStateName = "show";
        private const string TransitionStateName = "transition";
        /// <summary>
        /// Passed to engine.ForceUpdate for each reel as it turns gold.
        /// </summary>
        private const int GoldIconIncrement = 4;
        private const float Delay = 100f;
        /// <summary>
        /// Subtracted from the wave duration in both time-scale formulas.
        /// </summary>
        private const float WildToWaveTimeShift = 625f;
        private readonly SceneObject _wildFeatureObject;
        private readonly float _goldenWaveDuration;
        private readonly float _toGoldTransitionDuration;
        private readonly float _blinkDuration;
        private readonly float _goldenWaveTimeScale;
        private readonly List<int> _iconsToBecomeWild;
        private readonly SceneObject _icons;
        /// <summary>
        /// Runs the gold transition on the frame pulse apart from the stop sequence, so the
        /// sequence can wait for the wave's end at the same time.
        /// </summary>
        private readonly ActionActivator _activator;
        private WaitAction _waitForGoldenWaveStartAction;
        private WaitAction _waitForGoldenWaveEndAction;
        private WaitAction _waitForSlotStopAction;
        /// <summary>
        /// Row of the first configured wild in the last reel, or -1. It is set when the stop plan
        /// is built and read by the golden-wave builder and the start handler.
        /// </summary>
        private int _wildFeatureIndex;

        public KingGoldActionPlanBuilder(
            ReelEngine engine,
            ILineModel lineModel,
            IReelsLinesObject lineRenderer,
            FastString animationName,
            IReelAnimationActivator anticipatorActivator,
            IReelAnimationActivator wildActivator,
            IReelAnimationActivator featureActivator,
            List<int> wildIcons,
            List<int> scatterIcons,
            IWildEnumerator wildEnumerator,
            ComplexGameComponent rootScene,
            SceneObject icons,
            List<int> iconsToBecomeWilds,
            IFramePulse pulse) :
                base(
                    engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator,
                    wildIcons, scatterIcons, wildEnumerator)
        {
            _activator = new ActionActivator(pulse);
            _iconsToBecomeWild = iconsToBecomeWilds;
            _icons = icons;
            // Requires a wild object with a show state, a non-empty icons-to-become-wild list, and
            // transition and blink actions on the first such icon.
            _wildFeatureObject = rootScene.FindById<SceneObject>("wild");
            _goldenWaveDuration = _wildFeatureObject.StateMachine.FindStateById(ShowStateName).EnterAction.Duration;
            // Transition time gets a 10% margin, so a 400 transition becomes 440.
            _toGoldTransitionDuration = (float)(GetIconAnimDuration(_iconsToBecomeWild[0], TransitionStateName) * 1.1);
            _blinkDuration = GetIconAnimDuration(_iconsToBecomeWild[0], "blink");

            var action = _wildFeatureObject.Actions.First(a => a.Key.ToString().Contains(ShowStateName)).Value;
            // With scale 1, wave 2625 and blink 500, 500/(2625 − 625) = 0.25 and the new scale is
            // 1/1.25 = 0.8. The result is written back once, at construction, to the action found
            // by key.
            _goldenWaveTimeScale = action.TimeScale / (_blinkDuration / (_goldenWaveDuration - WildToWaveTimeShift) + action.TimeScale);
            action.TimeScale = _goldenWaveTimeScale;
        }

        private float GetIconAnimDuration(int iconIndex, string animName)
        {
            var icon = _icons.FindById<SceneObject>(new DefaultIconNameConvention("icon_", "anim_").GetName(iconIndex, true).ToString());
            return icon.Actions[animName].Duration;
        }

        public override AbstractIntervalAction BuildStopAnticipatedSpinPlan(
            List<List<int>> viewReels,
            IAnticipationConfig config,
            ISpinConfig spinConfig,
            IReelSoundModel sounds)
        {
            // A fresh wait per plan blocks the sequence until EngineOnSlotsStoped releases it.
            _waitForSlotStopAction = new WaitAction();

            var actionsToPlay = new List<AbstractIntervalAction>
            {
                new FuncAction(() => engine.SlotsStoped += EngineOnSlotsStoped),
                ActionPlans.Spin.AnticipationSpinStop(engine, viewReels, config, spinConfig, anticipatorActivator, sounds),
                _waitForSlotStopAction,
                ActionPlans.Sounds.FadeStop(sounds.GetStartSpinSound())
            };

            // Computed at build time from the final view, so the wave plan is added only when the
            // last reel holds the first configured wild.
            _wildFeatureIndex = GetWildFeatureIndex(viewReels);
            if (_wildFeatureIndex >= 0)
            {
                actionsToPlay.Add(CreateAndAddGoldenWaveAnimation(viewReels));
                actionsToPlay.Add(ActionPlans.Delay(Delay));
            }

            var action = new SequenceAction(actionsToPlay, true);
            return action;
        }

        private void EngineOnSlotsStoped()
        {
            // Releases the wait and unsubscribes, so the handler runs once per subscription.
            _waitForSlotStopAction.Skip = true;
            engine.SlotsStoped -= EngineOnSlotsStoped;
        }

        private SequenceAction CreateAndAddGoldenWaveAnimation(IReadOnlyList<List<int>> viewReels)
        {
            var actionsToPlay = new List<AbstractIntervalAction>();

            _waitForGoldenWaveStartAction = new WaitAction();
            // Each handler is subscribed per wave plan and removes itself when it fires. The start
            // wait ends when the row's anim state has finished entering, and the end wait ends
            // when the show state has.
            _wildFeatureObject.StateMachine.FindStateById<AbstractState>(string.Format(AnimStateTemplate, _wildFeatureIndex)).EnterAction.Done += SkipWaitForGoldenWaveStartAction;
            _waitForGoldenWaveEndAction = new WaitAction();
            _wildFeatureObject.StateMachine.FindStateById<AbstractState>(string.Format(ShowStateName)).EnterAction.Done += SkipWaitForGoldenWaveEndAction;

            actionsToPlay.Add(_waitForGoldenWaveStartAction);

            var goldAction = BuildBecomeGoldAction(viewReels);

            // The gold transition is started on the activator instead of being placed in the
            // sequence, so the sequence moves on to wait for the show state while the icons
            // change.
            actionsToPlay.Add(new FuncAction(() =>
            {
                _activator.Action = goldAction;
                _activator.Start();
            }));

            actionsToPlay.Add(_waitForGoldenWaveEndAction);

            actionsToPlay.Add(new FuncAction(() => _wildFeatureObject.StateMachine.PostEvent(new ParamEvent<FastString>("default"))));

            return new SequenceAction(actionsToPlay);
        }

        private AbstractIntervalAction BuildBecomeGoldAction(IReadOnlyList<List<int>> viewReels)
        {
            // Index of the last reel; for five reels it is 4.
            var reelsCount = viewReels.Count - 1;

            // Fits the staggered transitions into the slowed wave. With last index 4, transition
            // 440, wave 2625, scale 0.8 and blink 500: 2625/0.8 − 625 − 500 + 4×100 = 2556.25, and
            // 4×440/2556.25 gives a scale near 0.69.
            var toGoldTransitionScale = 1 / ((_goldenWaveDuration / _goldenWaveTimeScale - WildToWaveTimeShift - _blinkDuration + (reelsCount * Delay)) /
                                            (reelsCount * _toGoldTransitionDuration));

            var actionsToPlay = new List<AbstractIntervalAction>();
            // Half a scaled transition, about 440/(0.69×2) ≈ 320 in the same example.
            var delay = _toGoldTransitionDuration / (toGoldTransitionScale * 2);
            // Each reel starts its transitions, waits half a transition, forces the update, waits
            // Delay, then starts the empty-name animation. The last reel skips both waits, and one
            // blink wait follows reel 0.
            for (var reel = reelsCount; reel >= 0; reel--)
            {
                var currentReel = reel;
                var toGoldAnimations = new List<AbstractIntervalAction>();
                var toGoldTwistAnimations = new List<AbstractIntervalAction>();

                for (var line = 0; line < viewReels[reel].Count; line++)
                {
                    if (_iconsToBecomeWild.Contains(viewReels[reel][line]))
                    {
                        var actualLine = line;

                        // The time scale is set on the icon's transition action when the plan is
                        // built, not when it plays.
                        engine.IconModel.Icon(reel, viewReels[reel][line], true).Actions[TransitionStateName].TimeScale = toGoldTransitionScale;
                        toGoldAnimations.Add(
                            StartAnimationOnIcon(engine, reel, actualLine, TransitionStateName));

                        toGoldTwistAnimations.Add(
                            StartAnimationOnIcon(engine, reel, actualLine, FastString.Empty));
                    }
                }

                if (toGoldAnimations.Count > 0)
                {
                    actionsToPlay.Add(new ParallelAction(toGoldAnimations));
                }

                if (currentReel != reelsCount)
                {
                    actionsToPlay.Add(ActionPlans.Delay(delay));
                }

                // Captures currentReel rather than the shared loop variable, so each call updates
                // its own reel.
                actionsToPlay.Add(new FuncAction(() => engine.ForceUpdate(_iconsToBecomeWild, currentReel, GoldIconIncrement)));
                if (currentReel != reelsCount)
                {
                    actionsToPlay.Add(ActionPlans.Delay(Delay));
                }

                if (toGoldTwistAnimations.Count > 0)
                {
                    actionsToPlay.Add(new ParallelAction(toGoldTwistAnimations));
                }

                if (reel == 0)
                {
                    actionsToPlay.Add(ActionPlans.Delay(_blinkDuration));
                }
            }

            // Ends by stopping the empty-name animation on every cell that held a listed icon in
            // the spin's view.
            actionsToPlay.Add(BuildStopBlinkingAction(viewReels));

            return new SeriesAction(actionsToPlay);
        }

        private AbstractIntervalAction BuildStopBlinkingAction(IReadOnlyList<List<int>> viewReels)
        {
            var actionsToPlay = new List<AbstractIntervalAction>();

            for (var reel = (viewReels.Count - 1); reel >= 0; reel--)
            {
                var actualReel = reel;
                for (var line = 0; line < viewReels[reel].Count; line++)
                {
                    if (_iconsToBecomeWild.Contains(viewReels[reel][line]))
                    {
                        var actualLine = line;
                        actionsToPlay.Add(
                            StopAnimationOnIcon(engine, actualReel, actualLine, FastString.Empty));
                    }
                }
            }

            var action = new ParallelAction(actionsToPlay);

            return action;
        }

        private void SkipWaitForGoldenWaveStartAction()
        {
            // Releases the start wait and detaches itself from the anim state of the current
            // _wildFeatureIndex.
            if (_waitForGoldenWaveStartAction != null && _wildFeatureObject != null && _wildFeatureObject.StateMachine != null)
            {
                _waitForGoldenWaveStartAction.Skip = true;
                var state = _wildFeatureObject.StateMachine.FindStateById<AbstractState>(string.Format(AnimStateTemplate, _wildFeatureIndex));
                if (state != null && state.EnterAction != null)
                {
                    state.EnterAction.Done -= SkipWaitForGoldenWaveStartAction;
                }
            }
        }

        private void SkipWaitForGoldenWaveEndAction()
        {
            // Releases the end wait and detaches itself from the show state.
            if (_waitForGoldenWaveStartAction != null && _wildFeatureObject != null && _wildFeatureObject.StateMachine != null)
            {
                _waitForGoldenWaveEndAction.Skip = true;
                var state = _wildFeatureObject.StateMachine.FindStateById<AbstractState>(ShowStateName);
                if (state != null && state.EnterAction != null)
                {
                    state.EnterAction.Done -= SkipWaitForGoldenWaveEndAction;
                }
            }
        }

        private int GetWildFeatureIndex(IReadOnlyList<List<int>> viewReels)
        {
            // Returns -1 when the last reel has no wild. Otherwise it returns the row of
            // WildIcons[0]: if WildIcons[0] is w and the last reel is [a, w, b], the result is 1.
            // A last reel holding only other wilds also gives -1.
            if (!viewReels[viewReels.Count - 1].Any(i => WildIcons.Contains(i)))
            {
                return -1;
            }

            return viewReels[viewReels.Count - 1].IndexOf(WildIcons[0]);
        }

        private static FuncAction StartAnimationOnIcon(ReelEngine reelEngine, int reelIndex, int lineIndex, FastString animation)
        {
            return new FuncAction(() =>
            {
                // The entity is looked up when the action runs, after the reels stop, and an empty
                // cell is skipped.
                var entity = reelEngine.GetStopedEntity(reelIndex, lineIndex);
                if (entity != null)
                {
                    reelEngine.StartAnimation(entity, animation);
                }
            });
        }

        private static FuncAction StopAnimationOnIcon(ReelEngine reelEngine, int reelIndex, int lineIndex, FastString animation)
        {
            return new FuncAction(() =>
            {
                var entity = reelEngine.GetStopedEntity(reelIndex, lineIndex);
                if (entity != null)
                {
                    reelEngine.StopAnimation(entity, animation);
                }
            });
        }
    }
}
