/*
 * Drives the free-spin bottom panel. OnInitialize builds the panel and spin-button presenters,
 * OnStart subscribes to free-spin start and stop and to gift-spin entry, and OnStop removes those
 * handlers. Starting free spins fills and shows this panel while hiding the regular bottom panel
 * and cheat area, and ending them or entering gift spins reverses that. Both Attach methods read
 * BottomPanel, so OnInitialize must run before they are called.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Actions;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using Evtero.Scheduling.MonoGameAbstraction;
using ReelsEngine;
using ReelsEngine.ActionPlan;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Machines.Slots.Games.Game319
{
    class JadeEmpressFreeSpinBottomPanelComponent : BottomPanelComponentBase
    {
        /// <summary>
        /// This is the wait between the first and second dust effects. It uses the same units as
        /// the state durations it is added to when the two animations are aligned.
        /// </summary>
        private const int FirstToSecondDelay = 600;

        private const string PlayState = "play";
        private const string DefaultState = "default";
        private const string StaticState = "static";
        private const string BlinkState = "blink";

        private readonly BetManager _betManager;
        private readonly MachinesEventAggregator _aggregator;
        private readonly AutospinFeature _autospinFeature;
        private readonly GameSession _session;

        private CustomSpinStopPanel _spinStopPanel;

        public JadeEmpressFreeSpinBottomPanel BottomPanel { get; private set; }

        public JadeEmpressFreeSpinBottomPanelComponent(
            BetManager betManager,
            MachinesEventAggregator machinesEventAggregator,
            AutospinFeature autospinFeature,
            GameSession session)
            : base(machinesEventAggregator)
        {
            _betManager = betManager;
            _aggregator = machinesEventAggregator;
            _autospinFeature = autospinFeature;
            _session = session;
        }

        protected override void Show()
        {
        }

        protected override void Hide()
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            BottomPanel = new JadeEmpressFreeSpinBottomPanel(GameEnvironment.RootScene.BFSearch<SceneObject>("fs_panel"));
            _spinStopPanel = new CustomSpinStopPanel(GameEnvironment.RootScene.BFSearch<Button>("spin_button"));
            RegisterSpinBlock(new SpinStopPresenter(ItemFactory, _spinStopPanel, _spinStopPanel, this,
                BottomPanelSounds, _aggregator));

            // Autospin is registered only when the feature enables it for this game id, and it
            // reuses the same spin button panel.
            if (_autospinFeature.IsAutospinEnable(GameId))
            {
                RegisterAutospin(new AutoSpinPresenter(ItemFactory, _spinStopPanel, this,
                    _autospinFeature.GetAutospinValues(GameId), _autospinFeature, this, _aggregator));
            }
        }

        protected override void OnStart()
        {
            StateMachine.BeginGiftSpins.Entering += OnBeginGiftSpins;

            GameEnvironment.SlotState.StartGeneralFreeSpins += OnStartFreespins;
            GameEnvironment.SlotState.StopGeneralFreeSpins += OnEndFreespins;
            base.OnStart();
        }

        /// <summary>
        /// Removes exactly the handlers OnStart added, so a later start does not register them
        /// twice.
        /// </summary>
        protected override void OnStop()
        {
            StateMachine.BeginGiftSpins.Entering -= OnBeginGiftSpins;

            GameEnvironment.SlotState.StartGeneralFreeSpins -= OnStartFreespins;
            GameEnvironment.SlotState.StopGeneralFreeSpins -= OnEndFreespins;
            base.OnStop();
        }

        private void OnStartFreespins(SpinResponseEx spinResponseEx)
        {
            // Bets under one count as fractional, and this flag is passed to every win and total
            // setter.
            var fractional = _betManager.CurrentBet.Value < 1;

            int multiplier = spinResponseEx.IncreasingFreeSpinMultiplier;
            // A zero multiplier blanks the multiplier texts instead of showing a value.
            if (multiplier == 0)
            {
                BottomPanel.ClearMultiplier();
            }
            else
            {
                BottomPanel.SetMultiplier(multiplier);
            }

            BottomPanel.Show();
            // The total starts at the response's FreeSpinsAmount and the current win starts at
            // zero.
            BottomPanel.SetTotalWin(spinResponseEx.FreeSpinsAmount, fractional);
            BottomPanel.SetWin(0, fractional);
            BottomPanel.SetBalance(_session.Balance);

            // Hides the regular bottom panel and disables the cheat area. OnEndFreespins sends the
            // matching show and enable events.
            _aggregator.HideBottomPanel.OnNext(Unit.Nothing);
            _aggregator.DisableCheatArea.OnNext(Unit.Nothing);
        }

        private void OnBeginGiftSpins()
        {
            // Entering gift spins closes the free-spin panel through the same path, passing the
            // current response.
            OnEndFreespins(StateMachine.MakeRequest.CurrentResponse);
        }

        private void OnEndFreespins(SpinResponseEx spinResponseEx)
        {
            BottomPanel.Hide();
            _aggregator.ShowBottomPanel.OnNext(Unit.Nothing);
            _aggregator.EnableChaetArea.OnNext(Unit.Nothing);
        }

        /// <summary>
        /// Shows the win divided by the multiplier and blinks the multiplier, then shows the full
        /// win and plays the first dust. After a pause it clears the win, plays the second dust and
        /// counts total and balance over the dust duration. With a win of 300 and multiplier 3, the
        /// panel shows 100 and then 300. Multiplier 1 skips the blink and dust events and has no
        /// first pause. Balances under 10000000 count as doubles and larger ones as longs.
        /// </summary>
        public AbstractIntervalAction AttachBottomPanelAnimation(AbstractIntervalAction attachTo, double winAmount,
            int multiplier, double totalWin)
        {
            var fractional = _betManager.CurrentBet.Value < 1;
            float dustDuration = BottomPanel.FirstDust.FindStateDuration(PlayState);
            bool isFirstMultiplier = multiplier == 1;

            var delayed = new SeriesAction(
                new FuncAction(() =>
                {
                    BottomPanel.SetWin(winAmount / multiplier, fractional);
                    if (!isFirstMultiplier)
                    {
                        BottomPanel.Multiplier.PostStateMachineEvent(BlinkState);
                    }
                }),
                new EmptyAction().WithDuration(isFirstMultiplier ? 0 : BottomPanel.Multiplier.FindStateDuration(BlinkState)),
                new FuncAction(() =>
                {
                    BottomPanel.SetWin(winAmount, fractional);

                    if (!isFirstMultiplier)
                    {
                        BottomPanel.FirstDust.PostStateMachineEvent(PlayState);
                    }
                }),
                new EmptyAction().WithDuration(FirstToSecondDelay),
                new FuncAction(() =>
                {
                    BottomPanel.SetWin(0, fractional);
                    if (!isFirstMultiplier)
                    {
                        BottomPanel.SecondDust.PostStateMachineEvent(PlayState);
                    }
                    BottomPanel.Multiplier.PostStateMachineEvent(StaticState);
                }),
                new ParallelAction(
                    fractional
                        ? BottomPanel.TotalWinLabels.GetAnimateDoubleValueAction(totalWin, dustDuration)
                        : BottomPanel.TotalWinLabels.GetAnimateLongValueAction((long)totalWin, dustDuration),
                    _session.Balance < 10000000
                        ? BottomPanel.BalanceLabels.GetAnimateDoubleValueAction(_session.Balance, dustDuration)
                        : BottomPanel.BalanceLabels.GetAnimateLongValueAction((long)_session.Balance, dustDuration)
                )
            );

            // Lines up the ends of both animations by delaying the shorter one by the length
            // difference. With blink 500, delay 600, dust 900 and attachTo 1500, attachTo starts
            // at 500 and both end at 2000. Blink time is included even when the multiplier is 1.
            float duration = BottomPanel.Multiplier.FindStateDuration(BlinkState) + FirstToSecondDelay + dustDuration - attachTo.Duration;

            return duration < 0
                ?
                (AbstractIntervalAction)new ParallelAction(
                    new SeriesAction(
                        new EmptyAction().WithDuration(-duration),
                        delayed
                    ),
                    attachTo
                )
                :
                (AbstractIntervalAction)new ParallelAction(
                    delayed,
                    new SeriesAction(
                        new EmptyAction().WithDuration(duration),
                        attachTo
                    )
                );
        }

        /// <summary>
        /// Resets the panel at once: win zero, current balance, the given total, a static
        /// multiplier and both dusts at default. attachTo runs after this reset.
        /// </summary>
        public AbstractIntervalAction AttachShortenedAnimation(AbstractIntervalAction attachTo, double totalWin)
        {
            var fractional = _betManager.CurrentBet.Value < 1;

            var animations = new List<AbstractIntervalAction>
            {
                new FuncAction(() =>
                {
                    BottomPanel.SetWin(0d, fractional);
                    BottomPanel.SetBalance(_session.Balance);
                    BottomPanel.SetTotalWin(totalWin, fractional);
                    BottomPanel.Multiplier.PostStateMachineEvent(StaticState);
                    BottomPanel.FirstDust.PostStateMachineEvent(DefaultState);
                    BottomPanel.SecondDust.PostStateMachineEvent(DefaultState);
                }),
                attachTo
            };
            return new SeriesAction(animations);
        }
    }
}
