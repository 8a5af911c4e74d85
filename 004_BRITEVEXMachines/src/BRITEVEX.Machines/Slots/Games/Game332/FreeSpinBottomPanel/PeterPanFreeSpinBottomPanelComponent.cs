/*
 * Drives the free-spin bottom panel for the minigame with id 1. It shows and fills the panel when
 * general free spins start, and hides it again when they stop or gift spins begin, toggling the
 * regular bottom panel and cheat area through the event aggregator. It also builds timed action
 * sequences for the win, multiplier, dust, total-win and balance displays, which the free-spin
 * animation component attaches to its spin animations. The event handlers are subscribed in
 * OnStart and removed in OnStop, so the panel reacts only between those calls.
 */
namespace BRITEVEX.Machines.Slots.Games.Game332.FreeSpinBottomPanel
{
    using System.Collections.Generic;

    using Autofac;

    using Evtero;
    using Evtero.Actions;
    using Evtero.Ext;
    using Evtero.Scene;
    using Evtero.States;
    using Evtero.SceneV2.Widgets;

    using Networking.Model;
    using ReelsEngine.BaseGame;
    using ReelsEngine.ReelsSceneObjects;

    using Shared.API.Model.GameNRE;
    using Shared.Common.Model;

    using Slots.Components.Autospins;
    using Slots.Components.BottomPanelBlocks;
    using Slots.Components.BottomPanelComponents;

    using BRITEVEX.Shared.Common.Impl;

    using UI;

    internal class PeterPanFreeSpinBottomPanelComponent : BottomPanelComponentBase
    {
        /// <summary>
        /// Pause between the first and second dust effects in the bottom panel sequence, passed to
        /// WithDuration.
        /// </summary>
        private const int FirstToSecondDelay = 500;
        /// <summary>
        /// State machine event names posted to the multiplier and dust scene objects. Durations are
        /// also read by these names, so they must match the scene's states.
        /// </summary>
        private const string PlayState = "play";
        private const string DefaultState = "default";
        private const string StaticState = "static";
        private const string BlinkState = "blink";
        
        private readonly BetManager _betManager;
        private readonly MachinesEventAggregator _aggregator;
        private readonly AutospinFeature _autospinFeature;
        private readonly GameSession _session;

        /// <summary>
        /// Holds the spin button wrapper, which is shared by the spin/stop presenter and, when
        /// enabled, the autospin presenter.
        /// </summary>
        private CustomSpinStopPanel _spinStopPanel;
        private IReelsLinesObject _lineRender;

        public PeterPanFreeSpinBottomPanel BottomPanel { get; private set; }

        public PeterPanFreeSpinBottomPanelComponent(BetManager betManager, MachinesEventAggregator machinesEventAggregator, AutospinFeature autospinFeature, GameSession session)
            : base(machinesEventAggregator)
        {
            _betManager = betManager;
            _aggregator = machinesEventAggregator;
            _autospinFeature = autospinFeature;
            _session = session;
        }

        /// <summary>
        /// Show and Hide are left empty; visibility is instead switched directly on BottomPanel by
        /// the free-spin start and end handlers.
        /// </summary>
        protected override void Show()
        { }

        protected override void Hide()
        { }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _lineRender = GameEnvironment.LineRenderObject;

            // The panel wrapper is created once here, so the free-spin event handlers and Attach
            // methods depend on OnInitialize having run first.
            BottomPanel = new PeterPanFreeSpinBottomPanel(GameEnvironment.RootScene.BFSearch<SceneObject>("fs_panel"));

            _spinStopPanel = new CustomSpinStopPanel(GameEnvironment.RootScene.BFSearch<Button>("spin_button"));
            RegisterSpinBlock(new SpinStopPresenter(
                ItemFactory,
                _spinStopPanel,
                _spinStopPanel,
                this,
                BottomPanelSounds,
                _aggregator));

            // Autospin is registered only when the feature reports it enabled for this game, using
            // that game's configured autospin values.
            if (_autospinFeature.IsAutospinEnable(GameId))
            {
                RegisterAutospin(new AutoSpinPresenter(
                    ItemFactory,
                    _spinStopPanel,
                    this,
                    _autospinFeature.GetAutospinValues(GameId),
                    _autospinFeature,
                    this,
                    _aggregator));
            }
        }

        protected override void OnStart()
        {
            // Subscriptions are made before calling the base start and removed in OnStop, keeping
            // the handler set balanced across start/stop cycles.
            StateMachine.BeginGiftSpins.Entering += OnBeginGiftSpins;
            GameEnvironment.SlotState.StartGeneralFreeSpins += OnStartFreespins;
            GameEnvironment.SlotState.StopGeneralFreeSpins += OnEndFreespins;
            base.OnStart();
        }

        protected override void OnStop()
        {
            StateMachine.BeginGiftSpins.Entering -= OnBeginGiftSpins;
            GameEnvironment.SlotState.StartGeneralFreeSpins -= OnStartFreespins;
            GameEnvironment.SlotState.StopGeneralFreeSpins -= OnEndFreespins;
            base.OnStop();
        }


        private void OnStartFreespins(SpinResponseEx spinResponseEx)
        {
            // Only minigame id 1 uses this panel; other free-spin modes leave it hidden and the
            // regular panel untouched.
            if (spinResponseEx.MinigameId != 1) return;

            // Bets below 1 switch the win texts to fractional formatting; this flag is recomputed
            // from the current bet each time.
            var fraction = _betManager.CurrentBet.Value < 1;

            // A zero multiplier clears the multiplier texts instead of showing a value.
            int multiplier = spinResponseEx.IncreasingFreeSpinMultiplier;
            if (multiplier != 0)
            {
                BottomPanel.SetMultiplier(multiplier);
            }
            else
            {
                BottomPanel.ClearMultiplier();
            }

            BottomPanel.Show();

            BottomPanel.SetTotalWin(spinResponseEx.FreeSpinsAmount, fraction);
            BottomPanel.SetWin(0, fraction);
            // Once the panel is filled, the regular bottom panel is hidden and the cheat area
            // disabled; OnEndFreespins reverses both.
            BottomPanel.SetBalance(_session.Balance);

            _aggregator.HideBottomPanel.OnNext(Unit.Nothing);
            _aggregator.DisableCheatArea.OnNext(Unit.Nothing);
        }

        private void OnBeginGiftSpins()
        {
            // Entering gift spins reuses the free-spin end path with the current response, so the
            // free-spin panel is closed before gift spins run.
            OnEndFreespins(StateMachine.MakeRequest.CurrentResponse);
        }

        private void OnEndFreespins(SpinResponseEx spinResponseEx)
        {
            BottomPanel.Hide();

            _aggregator.ShowBottomPanel.OnNext(Unit.Nothing);
            _aggregator.EnableChaetArea.OnNext(Unit.Nothing);
        }

        /// <summary>
        /// Builds the win presentation for one winning free spin and runs it in parallel with
        /// attachTo, which is followed by clearing the drawn lines. Example with winAmount 300 and
        /// multiplier 3: the win shows 100 and the multiplier blinks for the blink state's
        /// duration, then the win shows 300 and the first dust plays. After the fixed delay the win
        /// resets to 0, the second dust plays and the multiplier goes static. Total win and balance
        /// then count up over the first dust's play duration. With multiplier 1 the blink, its wait
        /// and both dust effects are skipped.
        /// </summary>
        public AbstractIntervalAction AttachBottomPanelAnimation(AbstractIntervalAction attachTo, double winAmount, int multiplier, double totalWin)
        {
            var fractional = _betManager.CurrentBet.Value < 1;
            // The first dust's play duration is read when the action is built and reused as the
            // count-up time for both label animations.
            var firstDustDuration = BottomPanel.FirstDust.FindStateDuration(PlayState);

            var isFirstMultiplier = multiplier == 1;

            var actions = new SeriesAction(
                //First Part Of Animation
                new FuncAction(() =>
                    {
                        BottomPanel.SetWin(winAmount / multiplier, fractional);

                        if (!isFirstMultiplier)
                        {
                            BottomPanel.Multiplier.PostStateMachineEvent(PeterPanFreeSpinBottomPanelComponent.BlinkState);
                        }
                    }),

                new EmptyAction().WithDuration(isFirstMultiplier? 0: BottomPanel.Multiplier.FindStateDuration(PeterPanFreeSpinBottomPanelComponent.BlinkState)),

                //Second Part Of Animation
                new FuncAction(() =>
                    {
                        BottomPanel.SetWin(winAmount, fractional);

                        if (!isFirstMultiplier)
                        {
                            BottomPanel.FirstDust.PostStateMachineEvent(PlayState);
                        }
                    }),

                //Third Part Of Animation
                new EmptyAction().WithDuration(FirstToSecondDelay),

                new FuncAction(() =>
                {
                    BottomPanel.SetWin(0, fractional);

                    if (!isFirstMultiplier)
                    {
                        BottomPanel.SecondDust.PostStateMachineEvent(PlayState);
                    }

                    // The static state is posted whatever the multiplier, so the multiplier object
                    // ends in the same state on both paths.
                    BottomPanel.Multiplier.PostStateMachineEvent(PeterPanFreeSpinBottomPanelComponent.StaticState);
                }),

                new ParallelAction(
                                   fractional? (AbstractIntervalAction)
                                   BottomPanel.TotalWinLabels.GetAnimateDoubleValueAction(totalWin, firstDustDuration) :
                                   BottomPanel.TotalWinLabels.GetAnimateLongValueAction((long)totalWin, firstDustDuration),

                                   _session.Balance < 10000000?
                                   (AbstractIntervalAction)
                                   BottomPanel.BalanceLabels.GetAnimateDoubleValueAction(_session.Balance, firstDustDuration) :

                                   BottomPanel.BalanceLabels.GetAnimateLongValueAction((long)_session.Balance, firstDustDuration)
                ));

            return new ParallelAction(actions,

                new SeriesAction(attachTo,
                     ReelsEngine.BaseGame.ActionPlans.Line.ClearLines(_lineRender)));
        }

        /// <summary>
        /// Resets the panel immediately before attachTo runs. It zeroes the win, writes the current
        /// balance and the given total win, sets the multiplier static and returns both dust
        /// effects to their default state. Used where the full sequence is not wanted, such as the
        /// start of a spin.
        /// </summary>
        public AbstractIntervalAction AttachShortenedAnimation(AbstractIntervalAction attachTo, double totalWin)
        {
            var fractional = _betManager.CurrentBet.Value < 1;

            var actions = new List<AbstractIntervalAction>
                {
                    new FuncAction(() =>
                        {
                            BottomPanel.SetWin(0, fractional);
                            BottomPanel.SetBalance(_session.Balance);
                            BottomPanel.SetTotalWin(totalWin, fractional);
                            BottomPanel.Multiplier.PostStateMachineEvent(PeterPanFreeSpinBottomPanelComponent.StaticState);
                            BottomPanel.FirstDust.PostStateMachineEvent(PeterPanFreeSpinBottomPanelComponent.DefaultState);
                            BottomPanel.SecondDust.PostStateMachineEvent(PeterPanFreeSpinBottomPanelComponent.DefaultState);
                        }), 
                    attachTo
                };

            return new SeriesAction(actions);
        }
    }
}
