/*
 * Keeps the bottom panel's win, total-win and balance figures in step during free spins. Start and
 * stop events from the shared slot state toggle the panel, using _isFreeSpins so repeated
 * notifications act only once. On start, the totals are reset from the response.
 * BuildBottomPanelAnimation splits each spin's win into a pre-multiplier half and the full amount,
 * and produces the counting animation that FlamingDevilsFreespinAnimationComponent runs.
 * Bonus-game results and balance changes from the session also feed the same running total and
 * balance display.
 */
namespace BRITEVEX.Machines.Slots.Games.Game261
{
    using Evtero;
    using Evtero.Actions;
    using Evtero.Ext;
    using Evtero.Ext.Utils;
    using Evtero.Scene;
    using Core.Controllers.Infra.Events;
    using BRITEVEX.Machines.Controllers.Events;
    using BRITEVEX.Machines.LogsFacade;
    using BRITEVEX.Machines.Networking.Model;
    using BRITEVEX.Machines.Slots.Components;
    using BRITEVEX.Machines.UI.Panels;
    using BRITEVEX.Shared.Common.Model;

    internal class FlamingDevilsFreespinBottomPanelComponent : SlotComponentBase
    {
        /// <summary>
        /// The spin win is treated as already multiplied by this value. The first counter runs to
        /// WinAmount / 2 before the multiplier effect plays.
        /// </summary>
        private const int Multiplier = 2;
        private readonly Game _game;
        private readonly BetManager _betManager;
        private readonly GameSession _gameSession;
        private readonly MachinesEventAggregator _machinesEventAggregator;
        private FreeSpinBottomPanel _panel;
        private ProgressAnimator _balanceAnimator;
        /// <summary>
        /// Running free-spin total, seeded from FreeSpinsAmount on start. It grows when an
        /// animation is built, not when it plays, and it also grows on each bonus-game end.
        /// </summary>
        private double _totalWin;
        private bool _isFreeSpins;

        public FlamingDevilsFreespinBottomPanelComponent(Game game, BetManager betManager, GameSession gameSession, MachinesEventAggregator machinesEventAggregator)
        {
            _game = game;
            _betManager = betManager;
            _gameSession = gameSession;
            _machinesEventAggregator = machinesEventAggregator;
        }

        protected override void OnInitialize()
        {
            _panel = new FreeSpinBottomPanel(GameEnvironment.RootScene.BFSearch<SceneObject>(FastString.Make("bottom_panel")));
            // The animator starts from the balance at initialization and pushes each interpolated
            // value to the panel through the callback.
            _balanceAnimator = new ProgressAnimator(_game, _gameSession.Balance, (v => _panel.SetBalance(v)));
        }

        protected override void OnStart()
        {
            GameEnvironment.SlotState.StartGeneralFreeSpins += OnStartFreeSpins;
            GameEnvironment.SlotState.StopGeneralFreeSpins += OnEndFreeSpins;
            StateMachine.MakeRequest.Entering += OnStartMakeRequest;
            _gameSession.BalanceChanged += GameSessionOnBalanceChanged;
        }

        protected override void OnStop()
        {
            GameEnvironment.SlotState.StartGeneralFreeSpins -= OnStartFreeSpins;
            GameEnvironment.SlotState.StopGeneralFreeSpins -= OnEndFreeSpins;
            StateMachine.MakeRequest.Entering -= OnStartMakeRequest;
            _gameSession.BalanceChanged -= GameSessionOnBalanceChanged;
        }

        protected override void OnDispose()
        {
            _balanceAnimator.Dispose();
        }

        protected override bool HandleEvent(IEvent e)
        {
            if (e is BonusGameEndedEvent)
            {
                // Both the bonus-game win and the current response's win are added to the total at
                // once, so the panel shows the new sum without animating.
                _totalWin += ((BonusGameEndedEvent)e).WinAmount;
                _totalWin += StateMachine.MakeRequest.CurrentResponse.WinAmount;
                _panel.SetTotalWin(_totalWin, _betManager.CurrentBet.Value < 1.0);
            }
            return base.HandleEvent(e);
        }

        private void GameSessionOnBalanceChanged()
        {
            // Each balance change re-targets the animator with a duration of 500, so the displayed
            // balance eases to the new value instead of jumping.
            _balanceAnimator.Animate(_gameSession.Balance, 500.0f);
        }

        private void OnStartMakeRequest()
        {
            // Each new spin request clears the per-spin win display to 0. The total is left as it
            // is.
            _panel.SetWin(0, _betManager.CurrentBet.Value < 1.0);
        }

        public AbstractIntervalAction BuildBottomPanelAnimation(SpinResponseEx response)
        {
		    // A spin without win lines gets only the configured no-win delay, leaving the totals
		    // and balance untouched.
		    if (response.WinLines.Count == 0)
                return new EmptyAction().WithDuration((float)GameEnvironment.GameConfig.FreeSpinConfig.NoWinDelay);
            
            var multipliedWinAmount = response.WinAmount;
            // Worked example: WinAmount 40 gives a part of 20. The win counter runs 0 to 20, the
            // multiplier animation plays, and the counter runs 20 to 40. Then the total goes from
            // its prior value T to T + 40 while the balance rises by 40, followed by a pause of
            // 750.
            var winAmountPart = multipliedWinAmount / Multiplier;
            var initialTotalWin = _totalWin;
            // The total is advanced here, at build time, so a second build before the first plays
            // still starts from the updated total.
            _totalWin += multipliedWinAmount;

            var winMultAnim = new InterpolateAction<double>().WithParameters(500.0f, 0.0f, winAmountPart, MathHelper.LinearInterpolation);
            winMultAnim.ValueChange += v => _panel.SetWin(v, _betManager.CurrentBet.Value < 1.0);
            var multiplierAnim = new TimedAction(new FuncAction(() => _panel.AnimateMultiplier()), 500.0f);
            var winAnim = new InterpolateAction<double>().WithParameters(500.0f, winAmountPart, multipliedWinAmount, MathHelper.LinearInterpolation);
            winAnim.ValueChange += v => _panel.SetWin(v, _betManager.CurrentBet.Value < 1.0);
            var totalWinAnim = new InterpolateAction<double>().WithParameters(500.0f, initialTotalWin, initialTotalWin + multipliedWinAmount, MathHelper.LinearInterpolation);
            totalWinAnim.ValueChange += v => _panel.SetTotalWin(v, _betManager.CurrentBet.Value < 1.0);
            // The session balance rises by the full win in one step, alongside the total-win
            // count. Setting it raises BalanceChanged, which animates the balance display.
            var balanceAnim = new FuncAction(() => _gameSession.Balance += multipliedWinAmount);
            var totalWinBalanceAnim = new ParallelAction(totalWinAnim, balanceAnim);
            var bottomPanelAnimation = new EmptyAction().WithDuration(750.0f);
            
            var sequenceAction = new SequenceAction(winMultAnim, multiplierAnim, winAnim, totalWinBalanceAnim, bottomPanelAnimation);
            return sequenceAction;
        }

        private void ResetValues(SpinResponseEx current)
        {
            // The running total starts at the response's FreeSpinsAmount instead of 0.
            _totalWin = current.FreeSpinsAmount;
            _panel.SetWin(0.0, _betManager.CurrentBet.Value < 1.0);
            _panel.SetTotalWin(_totalWin, _betManager.CurrentBet.Value < 1.0);
            _panel.SetBalance(_gameSession.Balance);
        }

        /// <summary>
        /// Reached only if free spins were marked started. The guard keeps a duplicate stop from
        /// posting the show and enable events twice.
        /// </summary>
        private void OnEndFreeSpins(SpinResponseEx response)
        {
            if (!_isFreeSpins)
            {
                return;
            }

            _isFreeSpins = false;

            _machinesEventAggregator.ShowBottomPanel.OnNext(Unit.Nothing);
            _machinesEventAggregator.EnableChaetArea.OnNext(Unit.Nothing);
        }

        /// <summary>
        /// A duplicate start is ignored, so the panel is not reset in the middle of a free-spin
        /// run.
        /// </summary>
        private void OnStartFreeSpins(SpinResponseEx response)
        {
            if (_isFreeSpins)
            {
                return;
            }

            _isFreeSpins = true;

            _machinesEventAggregator.HideBottomPanel.OnNext(Unit.Nothing);
            _machinesEventAggregator.DisableCheatArea.OnNext(Unit.Nothing);
            ResetValues(response);
        }
    }
}
