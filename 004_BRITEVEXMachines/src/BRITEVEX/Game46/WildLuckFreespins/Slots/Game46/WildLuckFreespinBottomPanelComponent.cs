/*
 * Drives the bottom panel shown during Wild Luck free spins, tracking the per-spin win, the
 * running total win, the multiplier and an animated balance. Slot-state events swap it with the
 * regular bottom panel at free-spin start and end. Entering MakeRequest zeroes the spin win, and
 * balance changes animate the balance display. Callers add wins through SetWin and get total-win
 * animations from BuildBottomPanelAnimation, which keeps the running total in step with the
 * server's freeSpinAmount.
 */
namespace BRITEVEX.Machines.Slots.Games.Game46 {
    using System;
    using System.Collections.Generic;
    using Evtero;
    using Evtero.Actions;
    using Evtero.Events;
    using Evtero.Ext.Utils;
    using Evtero.SceneV2.Widgets;
    using Evtero.Scene;
    using BRITEVEX.Machines.Networking.Model;
    using BRITEVEX.Machines.Slots.Components;
    using BRITEVEX.Machines.Slots.Games.Common;
    using BRITEVEX.Shared.API.Model.Game;
    using BRITEVEX.Machines.UI.Panels;
    using BRITEVEX.Shared.Common.Model;
    
    internal class WildLuckFreespinBottomPanelComponent : SlotComponentBase {
        private readonly Game _game;
        private readonly GameSession _gameSession;
        private readonly BetManager _betManager;
        private readonly MachinesEventAggregator _machinesEventAggregator;
        private FreeSpinBottomPanel _panel;
        private ProgressAnimator _balanceAnimator;
        /// <summary>
        /// Running total win, taken from the server's freeSpinAmount parameter rather than summed
        /// locally.
        /// </summary>
        private double _totalWin;
        /// <summary>
        /// Win for the current spin; SetWin adds to it and each MakeRequest entry resets it to
        /// zero.
        /// </summary>
        private double _win;

        public WildLuckFreespinBottomPanelComponent(
            Game game,
            GameSession gameSession,
            BetManager betManager,
            MachinesEventAggregator machinesEventAggregator) {
            _game = game;
            _betManager = betManager;
            _machinesEventAggregator = machinesEventAggregator;
            _gameSession = gameSession;
        }

        protected override void OnInitialize() {
            _panel = new FreeSpinBottomPanel(GameEnvironment.RootScene.BFSearch<SceneObject>("bottom_panel"));
            // The animator starts from the balance at initialization and pushes each interpolated
            // value into the panel.
            _balanceAnimator = new ProgressAnimator(_game, _gameSession.Balance, v => {
                _panel.SetBalance(v);
            });

            _panel.Hide();
        }

        protected override void OnStart() {
            // Every handler added here is removed in OnStop, so a stop and a later start do not
            // double-subscribe.
            GameEnvironment.SlotState.StartGeneralFreeSpins += OnStartFreespins;
            GameEnvironment.SlotState.StopGeneralFreeSpins += OnEndFreespins;
            StateMachine.MakeRequest.Entering += OnStartMakeRequest;
            _gameSession.BalanceChanged += GameSessionOnBalanceChanged;
        }

        protected override void OnStop() {
            GameEnvironment.SlotState.StartGeneralFreeSpins -= OnStartFreespins;
            GameEnvironment.SlotState.StopGeneralFreeSpins -= OnEndFreespins;
            StateMachine.MakeRequest.Entering -= OnStartMakeRequest;
            _gameSession.BalanceChanged -= GameSessionOnBalanceChanged;
        }

        protected override void OnDispose() {
            _balanceAnimator.Dispose();
        }

        /// <summary>
        /// Returns an EmptyAction when the response has no game-specific parameters. Otherwise it
        /// returns two 500-unit interpolations run in parallel. For example, with _totalWin at 40
        /// and a freeSpinAmount of 55, winDiff is 15 and the total animates from 40 to 55, while
        /// the win animation is given the current _win and 15.
        /// </summary>
        public AbstractIntervalAction BuildBottomPanelAnimation(SpinResponseEx response) {
            var model = response.AsOre();
            if (model.user_bet.specificGameParameters == null) {
                return new EmptyAction();
            }

            var animations = new List<AbstractIntervalAction>();

            var targetWin = Convert.ToDouble(model.user_bet.specificGameParameters["freeSpinAmount"]);
            var winDiff = targetWin - _totalWin;

            var winActionAnimation =
                new InterpolateAction<double>().WithParameters(500f, _win, winDiff, MathHelper.LinearInterpolation);
            winActionAnimation.ValueChange += v => {
                // The second argument is true only while the current bet is below 1; it is passed
                // on every panel update.
                _panel.SetWin(v, _betManager.CurrentBet.Value < 1);
            };

            var targetTotalWinAnimation =
                new InterpolateAction<double>().WithParameters(500f, _totalWin, targetWin, MathHelper.LinearInterpolation);
            targetTotalWinAnimation.ValueChange += v => {
                _panel.SetTotalWin(v, _betManager.CurrentBet.Value < 1);
            };

            // The stored total jumps to the target when the animation is built, not when it plays,
            // so the next call measures its difference from this new total.
            _totalWin = targetWin;

            animations.Add(winActionAnimation);
            animations.Add(targetTotalWinAnimation);
            return new ParallelAction(animations);
        }

        public void SetMultiplier(int multiplier) {
            _panel.SetMultiplier(multiplier);
        }

        public void SetWin(double win) {
            // Accumulates rather than replaces; two calls with 3 and 4 show 7 until the next
            // MakeRequest entry.
            _win += win;
            _panel.SetWin(_win, _betManager.CurrentBet.Value < 1);
        }

        private void GameSessionOnBalanceChanged() {
            _balanceAnimator.Animate(_gameSession.Balance, 500f);
        }

        private void OnStartMakeRequest() {
            _win = 0;
            _panel.SetWin(_win, _betManager.CurrentBet.Value < 1);
        }

        private void OnStartFreespins(SpinResponseEx spinResponseEx) {
            // Hides the regular bottom panel and disables the cheat area while this panel is
            // visible; OnEndFreespins reverses both.
            _machinesEventAggregator.HideBottomPanel.OnNext(Unit.Nothing);
            _machinesEventAggregator.DisableCheatArea.OnNext(Unit.Nothing);
            _panel.Show();
            ResetValues(spinResponseEx);
        }

        private void OnEndFreespins(SpinResponseEx spinResponseEx) {
            _machinesEventAggregator.ShowBottomPanel.OnNext(Unit.Nothing);
            _machinesEventAggregator.EnableChaetArea.OnNext(Unit.Nothing);
            _panel.Hide();
        }

        /// <summary>
        /// Reads the multiplier and the starting total from the response's game-specific
        /// parameters, clears the spin win and shows the current balance without animation.
        /// </summary>
        private void ResetValues(SpinResponseEx current) {
            var model = current.AsOre();

            var multiplier = Convert.ToInt32(model.user_bet.specificGameParameters["multiplier"]);
            _totalWin = Convert.ToDouble(model.user_bet.specificGameParameters["freeSpinAmount"]);

            _panel.SetWin(0, _betManager.CurrentBet.Value < 1);
            _panel.SetTotalWin(_totalWin, _betManager.CurrentBet.Value < 1);
            _panel.SetBalance(_gameSession.Balance);
            _panel.SetMultiplier(multiplier);
        }
    }
}
