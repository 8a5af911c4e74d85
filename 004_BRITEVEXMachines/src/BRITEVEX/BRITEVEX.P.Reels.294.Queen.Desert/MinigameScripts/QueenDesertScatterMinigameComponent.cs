/*
 * Runs a scatter bonus minigame on a five-reel slot. When a spin response shows the scatter symbol
 * on three or more reels, it queues an enter action on the Scatter state. That action blinks the
 * win lines, plays transition animations and sounds, keeps the scatter icons idling and sends the
 * minigame request. When a non-null result arrives, it ends that enter action and reveals each
 * scatter icon's value in turn with a counting text. It then shows an end popup with the summed
 * points, may dispatch a sharing event, resumes the state machine and broadcasts the win. Icon
 * looks change by posting state-name events, and the custom sounds follow the regular or freespin
 * sound model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.States;
using ReelsEngine;
using ReelsEngine.BaseGame;
using static ReelsEngine.BaseGame.ActionPlans;
using ReelsEngine.BaseGame.Config;
using Core.Controllers.Infra.Events;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Infrastructure.UIFactories;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.UI.Popups;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Games.API.Model;
using GameModel = BRITEVEX.Shared.Common.Model.GameModel;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Gifts.Model.Sharings;
using BRITEVEX.Shared.Tournamania.Views;

namespace BRITEVEX.Machines.Slots.Games.Game277 {
    public class QueenDesertScatterMinigameComponent : SlotComponentBase {
        private const string Default = "default";
        private const string Scatter = "scatter";
        private const string Scatter1 = "scatter_1";
        private const string Anticipation1 = "anticipation_1";
        private const string Anticipation2 = "antisipatoin_2";
        private const string ScatterBg = "scatter_bg";
        private const string Show = "show";
        private const string Text = "text";
        private const string Text2 = "text_2";
        private const string Points = "points";
        private const int ReelСount = 5;
        /// <summary>
        /// Symbol id searched for in each view reel; the same constant is also passed as the second
        /// argument of every IconModel.Icon lookup in this class.
        /// </summary>
        private const int ScatterIndex = 1;
        private readonly Game _game;
        private readonly MachinesUIFactory _machinesUiFactory;
        private readonly IOverlayFactory _loadingOverlayFactory;
        private readonly GameSession _gameSession;
        private readonly ScatterMinigameRequestorComponent _scatterMinigameRequestor;
        private ActionActivator _activator;
        /// <summary>
        /// Idle loop built in MakeRequestEntered; it runs as the last branch of the Scatter enter
        /// action's final parallel step.
        /// </summary>
        private AbstractIntervalAction _scatterIdleAction;
        private QueenDesertActionPlanBuilder _actionPlanBuilder;
        /// <summary>
        /// Set by MakeMinigameRequest and read by ShowPopup; when it is null, neither the reveal
        /// nor the popup runs.
        /// </summary>
        private SpinMiniGameWinResponse _miniGameWinResponse;
        /// <summary>
        /// Replaced in SlotState_StateChanged; the explicit casts throw if a sound model is not an
        /// AlternatingReelSoundModel.
        /// </summary>
        private AlternatingReelSoundModel _currentSoundModel;
        private BaseSoundSceneObject _transitionSound;
        private BaseSoundSceneObject _bgSound;
        private BaseSoundSceneObject _scatterSound;

        public QueenDesertScatterMinigameComponent(Game game, MachinesUIFactory machinesUiFactory,
            IOverlayFactory loadingOverlayFactory,
            GameSession gameSession,
            ScatterMinigameRequestorComponent scatterMinigameRequestor) {
            _game = game;
            _machinesUiFactory = machinesUiFactory;
            _loadingOverlayFactory = loadingOverlayFactory;
            _gameSession = gameSession;
            _scatterMinigameRequestor = scatterMinigameRequestor;
        }

        protected override void OnInitialize() {
            _actionPlanBuilder = GameEnvironment.GetActionPlanBuilder<QueenDesertActionPlanBuilder>();
            _currentSoundModel = (AlternatingReelSoundModel) GameEnvironment.RegularSpinSoundModel;
            StateMachine.InitGame.Entered += InitGameEntered;
            GameEnvironment.ReelEngine.ReelStoped += ReelEngineReelStoped;
            GameEnvironment.ReelEngine.SlotsStoped += SlotsStoped;
            StateMachine.MakeRequest.Entered += MakeRequestEntered;
            StateMachine.Scatter.Exited += ScatterExited;
            GameEnvironment.SlotState.StateChanged += SlotState_StateChanged;

            // The stop-scatter animation is built lazily from the response's view reels, so it
            // reflects the spin that was actually received.
            StateMachine.MakeRequestToStopScatter.SetLazyAnimation(
                r => _actionPlanBuilder.CheckAnticipationsBehavior(r.ViewReels,
                    GameEnvironment.GameConfig.AnticipationConfig,
                    GameEnvironment.GameConfig.RegularSpinConfig,
                    GameEnvironment.RegularSpinSoundModel));
        }

        /// <summary>
        /// Undoes the Scatter state that ReelEngineReelStoped set on reels as they stopped. Reels
        /// are counted, not symbols, so scatters on reels 0 and 3 give 2 and every icon returns to
        /// Default.
        /// </summary>
        private void SlotsStoped() {
            if (StateMachine.MakeRequest.CurrentResponse.ViewReels.Count(r => r.Contains(ScatterIndex)) < 3) {
                ChangeAllToState(Default, false);
            }
        }

        private void SlotState_StateChanged(SlotState obj, SlotState previous, SpinResponseEx response) {
            switch (obj) {
                case SlotState.RegularFreespins:
                case SlotState.GiftFreespins:
                    _currentSoundModel = (AlternatingReelSoundModel) GameEnvironment.FreeSpinSoundModel;
                    break;
                case SlotState.Regular:
                default:
                    _currentSoundModel = (AlternatingReelSoundModel) GameEnvironment.RegularSpinSoundModel;
                    break;
            }

            // The three custom sounds are refetched whenever the slot state changes, so later
            // Sounds.Play calls use the variant of the active model.
            _bgSound = _currentSoundModel.GetCustomSound("paying_scatter_bg_music");
            _transitionSound = _currentSoundModel.GetCustomSound("paying_scatter_trnsition");
            _scatterSound = _currentSoundModel.GetCustomSound("pay_scatter_on_click");
        }

        private void MakeRequestEntered() {
            SpinResponseEx response = StateMachine.MakeRequest.CurrentResponse;

            // Two scatters on one reel still count once, so three scatter reels are needed to
            // start the minigame.
            if (response.ViewReels.Count(r => r.Contains(ScatterIndex)) >= 3) {
                var data = new AnimationLinesData();
                var linesBatch = new AnimationLinesDataItem();

                // Win lines with index 0 are skipped, and the rest are treated as 1-based:
                // LineIndex 3 reads GetLine(2).
                foreach (
                    var line in
                    response.WinLines.Where(
                        line1 => line1.LineIndex != 0)) {
                    linesBatch.LinesBatch.Add(GameEnvironment.LineModel.GetLine(line.LineIndex - 1));
                }

                data.Add(linesBatch);

                // Blink duration and iteration count come from the freespin config during
                // freespins and from the regular config otherwise.
                ISpinConfig spinConfig = GameEnvironment.SlotState.IsFreespins ? GameEnvironment.GameConfig.FreeSpinConfig : GameEnvironment.GameConfig.RegularSpinConfig;

                var iconsBatch = new List<IconIndex>();


                // Only the first scatter row on each reel is recorded through IndexOf, so val
                // always equals ScatterIndex. The batch is in reel order, which later pairs icon i
                // with PossibleWins[i].
                for (int i = 0; i < response.ViewReels.Count; i++) {
                    if (response.ViewReels[i].Contains(ScatterIndex)) {
                        int j = response.ViewReels[i].IndexOf(ScatterIndex);
                        int val = response.ViewReels[i][j];

                        iconsBatch.Add(new IconIndex(i, j, val, true));
                    }
                }

                _scatterIdleAction = KeepIconsIdle(iconsBatch);

                // The sequence plays the win sound only when there is more than one win line, then
                // blinks and clears the lines and runs the transition. Its last step idles the
                // icons while the minigame request fires.
                StateMachine.Scatter.EnterAction = new LazyAction(() =>
                    new SequenceAction(
                        response.WinLines.Count > 1 ? Sounds.Play(GameEnvironment.RegularSpinSoundModel.GetWinSound()) : new EmptyAction(),
                        Line.StartLineAnimations(GameEnvironment.ReelEngine, GameEnvironment.LineRenderObject, data, "",
                            spinConfig.BlinkDuration, spinConfig.BlinkIterations, Params.WildIcons, new BaseWildEnumerator(1),
                            response.ViewReels, GameEnvironment.WildActivator),
                        Line.ClearLines(GameEnvironment.LineRenderObject),
                        BuildMiniGameAnimation(StateMachine.MakeRequest.CurrentResponse.ViewReels, iconsBatch),
                        new ParallelAction(KeepIconsIdle(iconsBatch), new FuncAction(() => { MakeMinigameRequest(iconsBatch); }, true), _scatterIdleAction)));
            } else {
                // Without three scatter reels, the Scatter state's response is marked as not a
                // scatter.
                StateMachine.Scatter.CurrentResponse.IsScatter = false;
            }
        }

        /// <summary>
        /// Requests the minigame result with argument 0. On a null result nothing else happens and
        /// the idle loops keep repeating. On success, ending the enter action stops those loops
        /// before the reveal sequence starts, and ShowPopup runs when that sequence reports Done.
        /// </summary>
        private async void MakeMinigameRequest(List<IconIndex> iconsBatch) {
            _miniGameWinResponse = await _scatterMinigameRequestor.DoRequest(0);

            if (_miniGameWinResponse != null) {
                StateMachine.Scatter.EnterAction.End();

                _activator = new ActionActivator(_game) {
                    Action = ChangeAllIcons(iconsBatch, _miniGameWinResponse.PossibleWins)
                };

                _activator.Action.Done += ShowPopup;
                _activator.Start();
            }
        }

        private async void ShowPopup() {
            if (_miniGameWinResponse != null) {
                // The popup total is the sum of all possible wins, so [100, 250.5, 50] gives
                // 400.5.
                double pointsWin = _miniGameWinResponse.PossibleWins.Sum();
                _bgSound.Stop();

                SetViewContext(GameViewContext);
                OperationResult<SharingPopupResult> res = await
                    this.CreateAndShowPopup(_loadingOverlayFactory,
                        () =>
                            _machinesUiFactory.CreateAndInitialize<EndScatterBonusPopup>(ResourceManager)
                                .WithPointsWin(pointsWin));

                // The scatter flag is cleared only after the popup has been awaited, whatever
                // result the popup returns.
                StateMachine.Scatter.CurrentResponse.IsScatter = false;

                // Sharing is dispatched only for a completed popup whose result is ShareResult,
                // and the cast truncates the points, so 400.5 is shared as 400.
                if (res.IsCompleted && res.Result == SharingPopupResult.ShareResult) {
                    GameModel game = _gameSession.Games.GetById(GameId);
                    DispatchBubblingEvent(
                        new GiftSharingEvent(new MiniBonusGameSharing((long) pointsWin, game.Name, game.GameId)));
                }

                // The state machine resumes before the win amount and the minigame end are
                // dispatched downward to the parent's children.
                StateMachine.Resume();
                Parent.DispatchDivingEvent(new WinAmountEvent(pointsWin));
                Parent.DispatchDivingEvent(new ScatterMinigameEndedEvent(pointsWin, _miniGameWinResponse.WinType));

                StateMachine.Scatter.EnterAction.Done -= ShowPopup;
            }
        }

        /// <summary>
        /// Posts Default through both values of the isAnimated argument so neither icon lookup
        /// keeps a scatter state after the minigame.
        /// </summary>
        private void ScatterExited() {
            ChangeAllToState(Default, true);
            ChangeAllToState(Default, false);
        }

        private void InitGameEntered() {
            ChangeAllToState(Default, false);
        }

        /// <summary>
        /// Each reel's scatter icon switches to Scatter as soon as that reel stops, before
        /// SlotsStoped knows whether three scatter reels were reached.
        /// </summary>
        private void ReelEngineReelStoped(int obj) {
            SpinResponseEx response = StateMachine.MakeRequest.CurrentResponse;

            if (response.ViewReels[obj].Contains(ScatterIndex)) {
                ChangeIconState(obj, Scatter, false);
            }
        }

        private void ChangeAllToState(string state, bool isAnimated) {
            for (int i = 0; i < ReelСount; ++i) {
                ChangeIconState(i, state, isAnimated);
            }
        }

        /// <summary>
        /// The state name is posted to the state machine of the icon's first component; when the
        /// lookup returns null the reel is skipped.
        /// </summary>
        private void ChangeIconState(int iconIndex, string state, bool isAnimated) {
            SceneObject icon = GameEnvironment.ReelEngine.IconModel.Icon(iconIndex, ScatterIndex, isAnimated);

            if (icon != null)
                ((SceneObject) icon.Components.All[0]).StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make(state)));
        }

        /// <summary>
        /// Durations are read from the scene, not hard-coded. The scatter duration is the enter
        /// duration of the Scatter state on the first reel holding a scatter, and the title
        /// duration is the enter duration of Anticipation1 on the Scatter1 root object. With values
        /// 1.5 and 2, the sequence waits 3, stops the spin-start sound, waits 100 and then idles
        /// the icons for 3.5.
        /// </summary>
        private AbstractIntervalAction BuildMiniGameAnimation(List<List<int>> viewReels, List<IconIndex> iconsBatch) {
            float scatterAnimDuration =
                ((SceneObject)
                        GameEnvironment.ReelEngine.IconModel.Icon(
                            viewReels.IndexOf(viewReels.First(r => r.Contains(ScatterIndex))), ScatterIndex, false).Components
                            .All[0]).StateMachine.FindStateById<State>(Scatter).EnterAction.Duration;
            float titleAnimDuration =
                GameEnvironment.RootScene.BFSearch<SceneObject>(Scatter1).StateMachine.FindStateById<State>(
                    Anticipation1).EnterAction.Duration;

            var parallel = new List<AbstractIntervalAction> {
                KeepIconsIdle(iconsBatch, scatterAnimDuration + titleAnimDuration),
                Sounds.Play(_transitionSound),
                Sounds.Play(_bgSound),
                new SequenceAction(
                    CallForRootSceneObjectAction(ScatterBg, Show),
                    CallForRootSceneObjectAction(Scatter1, Anticipation1),
                    Delay(titleAnimDuration),
                    CallForRootSceneObjectAction(Scatter1, Anticipation2))
            };

            return new SequenceAction(
                Delay(scatterAnimDuration*2),
                Sounds.Stop(_currentSoundModel.GetStartSpinSound()),
                Delay(100),
                new ParallelAction(parallel));
        }

        /// <summary>
        /// With the default duration of 0, anything below 0.000001 makes each icon loop Default
        /// until the action is ended. A positive duration bounds each loop with a TimedAction
        /// instead. An empty batch returns a parallel action that holds only an EmptyAction.
        /// </summary>
        private ParallelAction KeepIconsIdle(ICollection<IconIndex> iconsBatch, float duration = 0) {
            if (iconsBatch.Count == 0)
                return new ParallelAction(new EmptyAction());

            var actions = new List<AbstractIntervalAction>();

            foreach (IconIndex index in iconsBatch) {
                int reel = index.Reel;
                int line = index.Line;

                if (duration < 0.000001) {
                    actions.Add(
                        new RepeatAction(
                            Line.StartAnimationOnIcon(GameEnvironment.ReelEngine, reel, line, Default)));
                } else {
                    actions.Add(
                        new TimedAction(
                            Line.StartAnimationOnIcon(GameEnvironment.ReelEngine, reel, line, Default), duration));
                }
            }

            return new ParallelAction(actions);
        }

        /// <summary>
        /// Builds one step per scatter icon, run strictly in batch order. Each step lasts the Text
        /// state's enter duration, read from the first icon, and values[i] supplies the number
        /// shown on icon i.
        /// </summary>
        private SequenceAction ChangeAllIcons(IList<IconIndex> iconsBatch, IList<double> values) {
            if (iconsBatch.Count == 0)
                return new SequenceAction(new EmptyAction());

            var actions = new List<AbstractIntervalAction>();

            float duration =
                ((SceneObject)GameEnvironment.ReelEngine.IconModel.Icon(iconsBatch[0].Reel, ScatterIndex, true).Components.All[0]).StateMachine.FindStateById<State>(Text).EnterAction.Duration;

            for (int i = 0; i < iconsBatch.Count; i++) {
                int reel = iconsBatch[i].Reel;
                int line = iconsBatch[i].Line;
                var actBefore = new List<AbstractIntervalAction>();

                // Icons already revealed keep looping Text2 during this step. With three icons,
                // step 1 loops Text2 on icon 0 and Default on icon 2.
                if (i == 0) {
                    actBefore.Add(new EmptyAction());
                } else {
                    for (int j = 0; j < i; j++) {
                        int reelI = iconsBatch[j].Reel;
                        int lineI = iconsBatch[j].Line;
                        actBefore.Add(new SequenceAction(new TimedAction(
                            new RepeatAction(Line.StartAnimationOnIcon(GameEnvironment.ReelEngine, reelI, lineI, Text2)),
                            duration)));
                    }
                }

                var actAfter = new List<AbstractIntervalAction>();

                if (i == iconsBatch.Count - 1) {
                    actAfter.Add(new EmptyAction());
                } else {
                    for (int j = i + 1; j < iconsBatch.Count; j++) {
                        int reelI = iconsBatch[j].Reel;
                        int lineI = iconsBatch[j].Line;
                        actAfter.Add(new SequenceAction(new TimedAction(
                            new RepeatAction(Line.StartAnimationOnIcon(GameEnvironment.ReelEngine, reelI, lineI,
                                Default)), duration)));
                    }
                }

                // The active icon plays Text while the counter climbs for half the duration, then
                // loops Text2 for the other half, alongside the click sound.
                var performAction = new List<AbstractIntervalAction> {
                    new ParallelAction(
                        new ParallelAction(actBefore),
                        new ParallelAction(actAfter),
                        new ParallelAction(
                            Line.StartAnimationOnIcon(GameEnvironment.ReelEngine, reel, line, Text),
                            new SequenceAction(BuildTextIncrementAction(reel, values[i], duration/2),
                                new TimedAction(
                                    new RepeatAction(
                                        Line.StartAnimationOnIcon(GameEnvironment.ReelEngine, reel, line, Text2)),
                                    duration/2))
                            , Sounds.Play(_scatterSound)))
                };

                // Only the final step returns the ScatterBg and Scatter1 root objects to Default,
                // after the last value has been revealed.
                if (i == iconsBatch.Count - 1) // last
                {
                    performAction.Add(CallForRootSceneObjectAction(ScatterBg, Default));
                    performAction.Add(CallForRootSceneObjectAction(Scatter1, Default));
                }

                actions.Add(new SequenceAction(performAction));
            }

            return new SequenceAction(actions);
        }

        /// <summary>
        /// Counts the Points text under the reel's scatter icon from 0 up to the value over the
        /// given duration.
        /// </summary>
        private AbstractIntervalAction BuildTextIncrementAction(int reelIndex, double value, float duration) {
            var pointsTxt = ((SceneObject)GameEnvironment.ReelEngine.IconModel.Icon(reelIndex, ScatterIndex, true).Components.All[0]).BFSearch
                <TextSceneObject>(Points);

            var action = new InterpolateAction<double>().WithParameters(duration, 0, value,
                LinearInterpolationDouble);

            if (value%1 > 0.00001) {
                action.ValueChange += v => pointsTxt.Text = v.ToCommaSeparatedStringWithFractional();
            } else {
                action.ValueChange += v => pointsTxt.Text = v.ToCommaSeparatedString();
            }

            return action;
        }

        /// <summary>
        /// Finds the named root-scene object by breadth-first search each time the action runs,
        /// then posts the animation name to its state machine.
        /// </summary>
        private FuncAction CallForRootSceneObjectAction(string objName, string animName) {
            return new FuncAction(() => {
                GameEnvironment.RootScene.BFSearch<SceneObject>(objName).StateMachine.PostEvent(
                    new ParamEvent<FastString>(animName));
            }, true);
        }

        /// <summary>
        /// Plain linear interpolation: from 0 to 200 with amount 0.25 gives 50.
        /// </summary>
        private static double LinearInterpolationDouble(double value1, double value2, float amount) {
            return value1 + (value2 - value1)*amount;
        }
    }
}
