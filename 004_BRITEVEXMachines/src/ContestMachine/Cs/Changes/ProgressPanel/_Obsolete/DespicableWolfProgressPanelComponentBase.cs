/*
 * Progress panel for a slot game. It keeps points, a maximum and a coin prize pool from the
 * responses' progressive state. OnStart subscribes to the MakeRequest state events and OnStop
 * removes them; those events reset a once-per-spin animation guard and refresh bet-based text on
 * the progress icons. CreateProgressBarAnimation runs in order: it waits for any earlier
 * interpolation, plays the base animation alongside the coin sound and coin effect, then starts
 * interpolating progress and pool on a frame-driven activator. It then either sets the pool
 * directly or, on bonus, fetches a fresh start-game response to reset the panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Entities;
using Index = Evtero.Entities.Index;
using Evtero.Ext;
using Evtero.Fsm;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using Evtero.Utils;
using SYDENOR.Common.Infra.View;
using SYDENOR.Common.Screen;
using BRITEVEX.AnimationActions;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Common;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Actions.Sounds;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Common.StickyIcons;
using BRITEVEX.Shared.Common;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.Components;
using ReelsEngine.ReelViewOld;

namespace BRITEVEX.Machines.Slots.Components.ProgressPanel.Obsolete
{
    /// <summary>
    /// Компонент панели прогресса собаки
    /// </summary>
    internal class DespicableWolfProgressPanelComponentBase : ProgressPanelComponent 
    {
        #region Private

        /// <summary>
        /// State names posted to _coinAnim: hide during free spins and after a bonus final action,
        /// default when free spins stop or a bonus ends.
        /// </summary>
        private const string HideStateName = "hide";
        private const string DefaultStateName = "default";

        /// <summary>
        /// Symbol id counted in ViewReels to find progress icons; UsedProgressIconIndex is the
        /// drawable an icon is switched to after its point has flown.
        /// </summary>
        private const int ProgressIconIndex = 16;
        private const int UsedProgressIconIndex = 19;

        /// <summary>
        /// One shared formatter for the short bet amounts written on the icons.
        /// </summary>
        private static readonly NumberShortFormatter Formatter = new NumberShortFormatter();

        /// <summary>
        /// Duration in milliseconds of the progress and pool interpolation, and also the minimum
        /// length of the bonus final action.
        /// </summary>
        protected const int ProgressTime = 750;

        private readonly Game _game;
        protected readonly BetManager _betManager;
        private readonly StartGameRequestCommand _startGameRequestCommand;

        /// <summary>
        /// Reset in MakeRequestOnEntered; it makes CreateProgressBarAnimation build a real
        /// animation at most once per request.
        /// </summary>
        protected bool _wasThisSpinAnimated;

        /// <summary>
        /// Looked up in OnStart and used to swap an entity's drawable, both at start and after a
        /// point flies.
        /// </summary>
        protected Index _drawableIndex;

        private ControlNode _staticUsedIcon;
        private ControlNode _animUsedIcon;
        private ControlNode _staticProgressIcon;
        private ControlNode _animProgressIcon;
        protected ControlNode _coinAnim;
        /// <summary>
        /// Filled by the start-game request in CreateFinalAction; it stays null when that request
        /// does not complete.
        /// </summary>
        private SpinResponseEx _beforeBonusResponse;
        protected SoundPlayerNode _coinSound;
        /// <summary>
        /// Runs the progress and pool interpolation independently of the returned sequence, so the
        /// next spin's animation can wait for it to finish.
        /// </summary>
        private ActionActivator _progressActivator;

        #endregion

        #region Overrides of ProgressPanelComponent

        /// <summary>
        /// The base class reads the first slider and first progress bar only.
        /// </summary>
        protected override ControlNode Slider { get { return _slider[0]; } }
        protected override ProgressBarNode ProgressBarSource { get { return _progressBar[0]; } }
        protected override bool IsPanelWide { get { return false; } }

        #endregion

        public DespicableWolfProgressPanelComponentBase(Game game,
            MachinesEventAggregator eventAggregator, ProgressPaneldBalanceComponent balanceComponent,
            ScreenSettings screenSettings,
            BetManager betManager, StartGameRequestCommand startGameRequestCommand)
            : base(eventAggregator, balanceComponent, new DespicableWolfProgressPanelConstants(), screenSettings)
        {
            _game = game;
            _betManager = betManager;
            _startGameRequestCommand = startGameRequestCommand;
        }

        protected override void OnStart()
        {
            base.OnStart();
            // The activator is driven by the game's frame pulse and is created here, so
            // CreateProgressBarAnimation depends on OnStart having run.
            _progressActivator = new ActionActivator(_game.FramePulse);

            UpdateAllIconsText();

            _drawableIndex = GameEnvironment.ReelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);

            //меняем иконки
            if (StartGameResponse.FreeSpins == null || StartGameResponse.FreeSpins.Count == 0)
            {
                // Outside free spins, every starting cell that shows the progress symbol gets a
                // random regular icon drawable between the RegularIconsBorders bounds. Reel j and
                // row k are used to fetch the stopped entity.
                for (int j = 0; j < StartGameResponse.ViewReels.Count; j++)
                {
                    List<int> viewReelsReel = StartGameResponse.ViewReels[j];
                    for (int k = 0; k < viewReelsReel.Count; k++)
                    {
                        if (viewReelsReel[k] == ProgressIconIndex)
                        {
                            Entity entity = GameEnvironment.ReelEngine.GetStopedEntity(j, k);
                            entity.TrySetEntityIndex(_drawableIndex,
                                _game.Random.Next(
                                    DespicableWolfConstants.RegularIconsBorders.Item1,
                                    DespicableWolfConstants.RegularIconsBorders.Item2));
                        }
                    }
                }
            }

            // Entered resets the per-spin guard and refreshes the used-icon text; Entering
            // refreshes the full-icon text with the bet current at that moment. OnStop removes the
            // same two handlers.
            StateMachine.MakeRequest.Entered += MakeRequestOnEntered;
            StateMachine.MakeRequest.Entering += UpdateFullIconsText;
        }

        protected override void OnStop()
        {
            base.OnStop();
            StateMachine.MakeRequest.Entered -= MakeRequestOnEntered;
            StateMachine.MakeRequest.Entering -= UpdateFullIconsText;
        }

        protected override bool HandleEvent(Core.Controllers.Infra.Events.IEvent @event)
        {
            if (@event is BonusGameEndedEvent)
            {
                // After a bonus, the pool starts again from 0 and the coin effect returns to
                // default. Bar, progress text and prize text are then redrawn from the current
                // points.
                _prizePool = 0;
                _coinAnim.PostStateMachineEvent(DefaultStateName);
                SetProgressValue(_points);
                SetProgressText(_points);
                SetPrizeText(_prizePool);
            }

            // The event is always passed on to the base handler as well.
            return base.HandleEvent(@event);
        }

        #region UpdatePanel
        private void UpdatePanel(SpinResponseEx response)
        {
            // A null response, for example from a failed start-game request, leaves points,
            // maximum and pool unchanged.
            if (response != null)
            {
                NreProgressiveState progressiveState = GetProgressState(response);
                _points = progressiveState.currentProgress;
                _pointsMax = progressiveState.progressiveSize;
                _prizePool = progressiveState.coinsPrizePool;
            }
        }
        #endregion

        #region Panel Events

        protected override void OnStartFreeSpins(SpinResponseEx obj)
        {
            base.OnStartFreeSpins(obj);
            _coinAnim.PostStateMachineEvent(HideStateName);
        }

        protected override void OnStopFreeSpins(SpinResponseEx obj)
        {
            base.OnStopFreeSpins(obj);
            _coinAnim.PostStateMachineEvent(DefaultStateName);
        }
        #endregion

        #region State machine event handling
        private void MakeRequestOnEntered()
        {
            _wasThisSpinAnimated = false;
            UpdateUsedIconsText();
        }

        /// <summary>
        /// Intentionally empty, so base prize updates do not overwrite the pool text; it is written
        /// by TotalWinInterpolation and HandleEvent instead.
        /// </summary>
        protected override void UpdatePrizeText(NreProgressiveState progressiveState)
        {
        }
        #endregion

        private void UpdateAllIconsText()
        {
            UpdateFullIconsText();
            UpdateUsedIconsText();
        }

        private void UpdateFullIconsText()
        {
            double bet = _betManager.CurrentBet.Value;
            UpdateIconText(_staticProgressIcon, bet);
            UpdateIconText(_animProgressIcon, bet);
        }

        private void UpdateUsedIconsText()
        {
            double bet = _betManager.CurrentBet.Value;
            UpdateIconText(_staticUsedIcon, bet);
            UpdateIconText(_animUsedIcon, bet);
        }

        /// <summary>
        /// Writes the bet into every BitmapTextNode under the icon, formatted short and then passed
        /// through the dollar template.
        /// </summary>
        private static void UpdateIconText(ControlNode icon, double bet)
        {
            foreach (BitmapTextNode textNode in icon.FindByType<BitmapTextNode>())
            {
                textNode.TextLineRenderer.Text = string.Format(CommonConstants.DollarAmountTemplate, Formatter.ToShortFormat(bet));
            }
        }
        
        protected override void IdleOnEntered()
        {
            // Unsubscribes itself first, so it runs once per subscription. Base idle handling only
            // happens while the current response is still the start-game response, meaning no spin
            // has been made yet.
            StateMachine.Idle.Entered -= IdleOnEntered;
            if (NoSpinsMade())
            {
                base.IdleOnEntered();
            }
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _pointsFly.Clear();
            _pointFlyDuration.Clear();
            // Collects indexed point-fly nodes from index 0 up to columns * rows, stopping at the
            // first missing one. _pointsFly and _pointFlyDuration stay index-aligned, and trIndex
            // later indexes both.
            for (int i = 0; i < Params.SlotColumns * Params.SlotRows; i++)
            {
                string stateName = GetIndexedStateName(_panelConstants.PointFly, i);
                ControlNode pointFly = GameEnvironment.RootScene.BfSearch<ControlNode>(stateName);

                if (pointFly == null)
                {
                    break;
                }

                _pointsFly.Add(pointFly);
                _pointFlyDuration.Add(pointFly.FindStateDuration(_panelConstants.PointFlyDuration));
            }

            // FirstOrDefault gives null when coin_fly has no SoundPlayerNode.
            _coinSound =
                GameEnvironment.RootScene.FindById<ContainerNode>("coin_fly")
                .FindByType<SoundPlayerNode>().FirstOrDefault();
            // Static and animated variants of the full and used progress icons are kept so their
            // bet text can be refreshed.
            _staticProgressIcon = (ControlNode)GameEnvironment.IconModel.Icon(0, ProgressPanelConstants.IconIndex, false);
            _animProgressIcon = (ControlNode)GameEnvironment.IconModel.Icon(0, ProgressPanelConstants.IconIndex, true);
            _staticUsedIcon = (ControlNode)GameEnvironment.IconModel.Icon(0, UsedProgressIconIndex, false);
            _animUsedIcon = (ControlNode)GameEnvironment.IconModel.Icon(0, UsedProgressIconIndex, true);

            SceneObjectsOptimizer.RemoveDuplicatedDecoders(_pointsFly);

            _coinAnim = GameEnvironment.RootScene.FindById<ControlNode>("coin_anim");

            // Fills the icon texts as soon as the icons are found.
            UpdateAllIconsText();
        }

        protected override void SyncPanel(SpinResponseEx response)
        {
            // Resynchronisation reuses the init-game path with a null second argument.
            OnInitGameEntered(response, null);
        }

        protected override SequenceInterval BuildTreasureParallelAnimation(Entity animationEntity, Vector2D position, int trIndex)
        {
            // Sequence for one flying point: the icon animates for _treasureIconDuration, then
            // switches to the used drawable. The fly node is reset to invisible, moved to the
            // icon's position and started. It then moves to the first finish node over its own
            // recorded duration, and finally the icon animation is stopped.
            return new SequenceInterval(
                        new FuncIntervalAction(() => { GameEnvironment.ReelEngine.StartAnimation(animationEntity, string.Empty); }),
                        new EmptyIntervalAction(0) { DurationInMilliseconds = _treasureIconDuration },
                        new FuncIntervalAction(
                        () =>
                            {
                                animationEntity.TrySetEntityIndex(_drawableIndex, UsedProgressIconIndex);
                                _pointsFly[trIndex].PostStateMachineEvent(_panelConstants.PointInvisibleAnimation);
                                _pointsFly[trIndex].TransformModel.Position = position;
                                _pointsFly[trIndex].PostStateMachineEvent(_panelConstants.PointFlyAnimation);
                            })
                            { PassResult = true },
                        ActionHelpers.GetMoveAction(_pointsFly[trIndex], _finish[0], _pointFlyDuration[trIndex], null),
                        new FuncIntervalAction(() => GameEnvironment.ReelEngine.StopAnimation(animationEntity, string.Empty)) { PassResult = true });
        }
        #region Actions

        protected override AbstractIntervalAction BuildShipWinAnimation()
        {
            // This override and the next two return zero-length actions, so those base steps
            // contribute nothing; progress here is shown by interpolation instead.
            return new EmptyIntervalAction(0);
        }

        protected override AbstractIntervalAction BuildCastleWinAnimation()
        {
            return new EmptyIntervalAction(0);
        }

        protected override AbstractIntervalAction BuildProgressIncreaseAnimation(int progress)
        {
            return new EmptyIntervalAction(0);
        }

        #endregion

        protected override WaitAction CreateWaitAction(SpinResponseEx response)
        {
            // Skip is already true, so the wait itself adds no time. The handler unhooks itself,
            // so OnProgressReached runs only once for this action.
            WaitAction action = new WaitAction { Skip = true };
            Action onBegin = null;
            onBegin = () =>
                      {
                          action.Beginning -= onBegin;
                          OnProgressReached(response, action);
                      };
            action.Beginning += onBegin;
            return action;
        }

        public override AbstractIntervalAction CreateProgressBarAnimation(SpinResponseEx response, IReelSoundModel sounds)
        {
            // A second request in the same spin gets an empty action instead of a duplicate
            // animation.
            if (_wasThisSpinAnimated)
            {
                return new EmptyIntervalAction(0);
            }

            _wasThisSpinAnimated = true;
            AbstractIntervalAction initialAnimation = base.CreateProgressBarAnimation(response, sounds);


            // A base result that is just an empty action means there is nothing to animate, so it
            // is returned as is.
            if (IsSimpleAnimation(initialAnimation))
            {
                return initialAnimation;
            }


            NreProgressiveState prevState = DespicableWolfUtils.GetProgressiveState(StateMachine.MakeRequest.PreviousResponse);
            NreProgressiveState progressiveState = DespicableWolfUtils.GetProgressiveState(StateMachine.MakeRequest.CurrentResponse);

            // Counts progress symbols on the current response's reels, not on the response
            // argument.
            int regularProgressIconsCount = StateMachine.MakeRequest.CurrentResponse.ViewReels
                .Sum((reel => reel.Count(icon => icon == ProgressIconIndex)));
            // If the previous progress plus new icons reaches the size, the bar animates to full.
            // Example: size 10, previous 8, 3 icons gives 8+3 = 11 >= 10, so endProgress is 10;
            // otherwise endProgress is the current progress.
            int endProgress = prevState.currentProgress + regularProgressIconsCount >= progressiveState.progressiveSize ?
                progressiveState.progressiveSize :
                progressiveState.currentProgress;

            // The pool is rewound by one bet per icon; for example, pool 50, bet 5 and 3 icons
            // gives a start of 35. The start progress works the same way: with endProgress 10, 3
            // icons and current progress 1 it is 10-3+1 = 8, and for previous 2, 3 icons and
            // current 5 it is 5-3+0 = 2.
            double prevPoolToAnimate = progressiveState.coinsPrizePool - (_betManager.CurrentBet.Value * regularProgressIconsCount);
            int prevProgressToAnimate = endProgress - regularProgressIconsCount +
                                        (endProgress == progressiveState.progressiveSize ? progressiveState.currentProgress : 0);

            // On bonus spins the final step fetches a new start-game state; otherwise it only
            // stores the final pool.
            AbstractIntervalAction finalAction = response.IsBonus ? CreateFinalAction() : new FuncIntervalAction(() =>
            {
                _prizePool = progressiveState.coinsPrizePool;
            }) { PassResult = true };


            return new SeriesAction(
                new AbstractIntervalAction[]
                {
                    new GCFriendlyLazyAction(() =>
                    {
                        // If the previous spin's interpolation is still running, a WaitAction
                        // holds the sequence until that action's Done skips it.
                        if (_progressActivator.Action != null &&
                            !_progressActivator.Action.IsDone)
                        {
                            WaitAction waitAction = new WaitAction();
                            _progressActivator.Action.Done += () => waitAction.Skip = true;
                            return waitAction;
                        }

                        return new EmptyIntervalAction(0);
                    }),
                    new ParallelInterval(
                        initialAnimation,
                        new SeriesAction(
                            new EmptyIntervalAction(_treasureIconDuration),
                            new FuncIntervalAction(() => _coinSound.Play()) { PassResult = true },
                            new EmptyIntervalAction((int)Math.Round(_pointFlyDuration[0] * 0.9f)),
                            new FuncIntervalAction(()=> _coinAnim.PostStateMachineEvent("win")) { PassResult = true }
                        )
                    ),
                    new FuncIntervalAction(()=>
                    {
                        // The interpolation is handed to the activator rather than placed in the
                        // sequence, so finalAction follows without waiting ProgressTime.
                        _progressActivator.Action = new ParallelInterval(
                            new InterpolateIntervalAction<float>().WithParameters(ProgressTime, prevProgressToAnimate,
                                endProgress, ProgressInterpolation),
                            new InterpolateIntervalAction<double>().WithParameters(ProgressTime, prevPoolToAnimate,
                                progressiveState.coinsPrizePool, TotalWinInterpolation)
                        );
                        _progressActivator.Start();
                    }) { PassResult = true},
                    finalAction
                });
        }

        /// <summary>
        /// Virtual so a derived panel can treat other base results as nothing to animate.
        /// </summary>
        protected virtual bool IsSimpleAnimation(AbstractIntervalAction action)
        {
            return action is EmptyIntervalAction;
        }

        protected AbstractIntervalAction CreateFinalAction()
        {
            WaitAction wait = new WaitAction();
            // The parallel branch lasts at least ProgressTime and also until the request finishes,
            // because the wait is skipped only after the await returns. After that the panel is
            // refreshed from the fetched state and the coin effect is hidden.
            return
                new SeriesAction(
                    new ParallelInterval(
                        new SeriesAction(
                            new FuncIntervalAction(async () =>
                            {
                                // Cleared first so a failed request leaves UpdatePanel with null
                                // and the panel untouched, rather than using an older response.
                                _beforeBonusResponse = null;
                                MachinesRequestResult<StartGameResponseEx> response = await
                                    _startGameRequestCommand.Execute(GameId, ContestId, StopToken, GlobalViewContext);

                                if (response.IsCompleted)
                                {
                                    _beforeBonusResponse = response.Result;
                                }
                                wait.Skip = true;
                            }) { PassResult = true },
                            wait
                        ),
                        new EmptyIntervalAction(ProgressTime)
                    ),
                    new FuncIntervalAction(() =>
                    {
                        UpdatePanel(_beforeBonusResponse);
                        _coinAnim.PostStateMachineEvent(HideStateName);
                    }) { PassResult = true}
                );
        }

        protected double TotalWinInterpolation(double value1, double value2, float amount)
        {
            double total = MathHelper.LinearInterpolation(value1, value2, amount);
            // Each interpolation step also writes the prize text; the cast to long drops any
            // fraction.
            SetPrizeText((long)total);
            return total;
        }

        protected override void ProcessWinItem(Tuple<int, int> item, List<AbstractIntervalAction> actions, SpinResponseEx response,
            ref int treasureIndex, ref int oldPoints)
        {
            // The per-item treasure animation is added only when points do not fly along; the ship
            // step is added either way.
            if(!_panelConstants.PointFlyAlong)
            {
                actions.Add(BuildTreasureAnimation(treasureIndex++, item.Item1, item.Item2));
            }
            actions.Add(BuildShipWinAnimation());

            // Points wrap past the maximum: with _pointsMax 10, oldPoints 10 becomes 11 and is
            // reset to 1.
            if (++oldPoints > _pointsMax)
            {
                oldPoints = 1;
            }
        }

        protected override void SetPrizeText(double value)
        {
            foreach (BitmapTextNode node in _totalWinText)
            {
                // The pool uses comma-separated digits, unlike the short format on the icons.
                node.TextLineRenderer.Text = string.Format(CommonConstants.DollarAmountTemplate, value.ToCommaSeparatedString());
            }
        }

        private bool NoSpinsMade()
        {
            return StateMachine.MakeRequest.CurrentResponse is StartGameResponseEx;
        }
    }
}
