/*
 * Runs a custom free-spins bottom panel that shows the current spin win, the running total win,
 * the balance and the multiplier. State machine hooks turn the panel on when the game loads with
 * free spins left or when free spins begin, and turn it off after they end. While it is on, the
 * standard bottom panel is swapped out through event aggregator signals. The Stop state and the
 * bonus-ended event store win amounts. OnBonusWin feeds those amounts into
 * AttachBottomPanelAnimation, which chains the count-up actions and advances the shared _totalWin
 * each time it builds a sequence.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Actions;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.States;
using ReelsEngine.BaseGame.StateMachine.States;
using ReelsEngine.BaseGame.StateMachine.Transitions;
using Core.Controllers.Infra.Events;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Machines.Slots.Games.Game276
{
    internal class LoveBoatFreeSpinsBottomPanelComponent : SlotComponentBase
    {
        /// <summary>
        /// Length of each count-up and of the closing wait, given in the same units as the 1000
        /// passed to EmptyAction.WithDuration in OnBonusWin.
        /// </summary>
        public const float IncreaseAmountDuration = 500f;

        private readonly BetManager _betManager;
        private readonly GameSession _gameSession;
        private readonly MachinesEventAggregator _machinesEventAggregator;
        private LoveBoatFreeSpinsBottomPanel _panel;
        private SceneObject _fsPanelHide;

        /// <summary>
        /// Running total shown in the total win field; it is seeded from FreeSpinsAmount on enable
        /// and grows with every AttachBottomPanelAnimation call.
        /// </summary>
        private double _totalWin;
        /// <summary>
        /// Set from each BonusGameEndedEvent and added on top of the spin win in OnBonusWin; it
        /// keeps its value until the next such event.
        /// </summary>
        private double _bonusWin;
        /// <summary>
        /// Win of the latest spin, recorded when the Stop state is entered; it is added both to the
        /// balance shown and to the session balance.
        /// </summary>
        private double _winAmount;
        /// <summary>
        /// True when the bet was below 1 at enable time; it is passed to every win and total win
        /// update.
        /// </summary>
        private bool _fractionalBet;
        /// <summary>
        /// Makes Enable and Disable ignore repeated calls, for example when InitGame and
        /// BeginFreeSpins both enable the panel.
        /// </summary>
        private bool _enabled;

        public LoveBoatFreeSpinsBottomPanelComponent(BetManager betManager, GameSession gameSession, MachinesEventAggregator machinesEventAggregator)
        {
            _betManager = betManager;
            _gameSession = gameSession;
            _machinesEventAggregator = machinesEventAggregator;
        }

        protected override void OnInitialize()
        {
            // OnBonusWin is passed as a callback that takes the current response and returns the
            // action, so the amounts it reads are those set by the time it is called.
            StateMachine.BonusToFreeSpin.SetLazyAnimation(OnBonusWin);
            StateMachine.BonusToEndFreeSpin.SetLazyAnimation(OnBonusWin);

            _panel = new LoveBoatFreeSpinsBottomPanel(GameEnvironment.RootScene.BFSearch<SceneObject>("bottom_panel"));
            _fsPanelHide = GameEnvironment.RootScene.FindById<SceneObject>("fs_hide");
        }

        protected override void OnStart()
        {
            StateMachine.InitGame.ParamedEntering += OnInitGameParamedEntering;
            StateMachine.MakeRequest.Entering += OnMakeRequestEntering;
            StateMachine.BeginFreeSpins.ParamedEntering += OnStartFreeSpins;
            StateMachine.EndOfFreeSpins.ParamedExited += OnEndFreeSpins;
            StateMachine.Stop.ParamedEntered += OnStopParamedEntered;
        }

        protected override void OnStop()
        {
            StateMachine.Stop.ParamedEntered -= OnStopParamedEntered;
            StateMachine.EndOfFreeSpins.ParamedExited -= OnEndFreeSpins;
            StateMachine.BeginFreeSpins.ParamedEntering -= OnStartFreeSpins;
            StateMachine.MakeRequest.Entering -= OnMakeRequestEntering;
            StateMachine.InitGame.ParamedEntering -= OnInitGameParamedEntering;
        }

        protected override bool HandleEvent(IEvent e)
        {
            // The bonus win is stored for the next OnBonusWin, and the event still reaches the
            // base handler.
            if (e is BonusGameEndedEvent bgee)
            {
                _bonusWin = bgee.WinAmount;
            }

            return base.HandleEvent(e);
        }

        private void OnStopParamedEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            _winAmount = current.WinAmount;
        }

        private void OnInitGameParamedEntering(SpinResponseEx current, SpinResponseEx previous)
        {
            // A game that loads with free spins left shows the custom panel at once; otherwise the
            // fs_hide object gets its hidden-panel state.
            if (current.FreeSpins.Count > 0)
            {
                EnableCustomBottomPanel(current);
                return;
            }

            ChangePanelVisibility(false);
        }

        private void ChangePanelVisibility(bool isVisible)
        {
            // Passing true posts "default" and passing false posts "show" to the fs_hide object;
            // nothing happens if that object was not found.
            _fsPanelHide?.PostStateMachineEvent(isVisible ? "default" : "show");
        }

        private void OnMakeRequestEntering()
        {
            // During free spins, each spin request clears the per-spin win to 0; outside free
            // spins the panel is left as it is.
            if (!GameEnvironment.SlotState.IsFreespins)
            {
                return;
            }

            _panel.SetWin(0, _fractionalBet);

        }

        private AbstractIntervalAction OnBonusWin(SpinResponseEx current)
        {
            // Example: a spin win of 40 and a bonus win of 20 count up to 60, and the 1000-long
            // empty action sets how long the pre-multiplier count-up runs.
            double fromWinAmount = current.WinAmount;
            double toWinAmount = fromWinAmount + _bonusWin;

            return AttachBottomPanelAnimation((new EmptyAction()).WithDuration(1000), fromWinAmount, toWinAmount, current.FreeSpinsMultiplier);
        }

        public AbstractIntervalAction AttachIncreaseWinAnimation(AbstractIntervalAction attachTo, double fromWinAmount, double toWinAmount)
        {
            return AttachIncreaseWinAnimation(attachTo, IncreaseAmountDuration, fromWinAmount, toWinAmount);
        }

        public AbstractIntervalAction AttachIncreaseWinAnimation(AbstractIntervalAction attachTo, float duration,
            double fromWinAmount, double toWinAmount)
        {
            // This count-up runs alongside attachTo for the given duration and pushes each
            // interpolated value into the win field.
            InterpolateAction<double> interpolateAction = new InterpolateAction<double>().WithParameters(
                duration, fromWinAmount, toWinAmount, MathHelper.LinearInterpolation);
            interpolateAction.ValueChange += v => _panel.SetWin(v, _fractionalBet);

            return new ParallelAction(attachTo, interpolateAction);
        }

        public AbstractIntervalAction AttachBottomPanelAnimation(AbstractIntervalAction attachTo, double fromWinAmount, double toWinAmount, int multiplier)
        {
            return AttachBottomPanelAnimation(attachTo, fromWinAmount, toWinAmount, multiplier, _gameSession.Balance);
        }

        public AbstractIntervalAction AttachBottomPanelAnimation(AbstractIntervalAction attachTo, double fromWinAmount, double toWinAmount, int multiplier, double balance)
        {
            // Example with from 30, to 60, multiplier 3, _totalWin 100, balance 1000 and
            // _winAmount 60: the win counts 10→20 alongside attachTo, the multiplier plays, and
            // the win counts 20→60. The total then counts 100→160 while the balance counts
            // 1040→1060 and the session balance gains 60, followed by a wait of 500.
            List<AbstractIntervalAction> actions = new List<AbstractIntervalAction>();

            //setting pre-multiplayer values
            actions.Add(AttachIncreaseWinAnimation(attachTo, attachTo.Duration, fromWinAmount / multiplier, toWinAmount / multiplier));

            // With a multiplier of 1 there is no multiplier play, because the first count-up
            // already reaches toWinAmount.
            if (multiplier > 1)
            {
                actions.Add(new FuncAction(() =>
                {
                    _panel.PostMultiplayerPlay();
                }, true));
                // The sequence waits for the multiplier animation before counting from the divided
                // value up to the full win.
                actions.Add((new EmptyAction()).WithDuration(_panel.MultiplierPlayDuration));
                InterpolateAction<double> interpolateAction = new InterpolateAction<double>().WithParameters(
                   IncreaseAmountDuration, toWinAmount / multiplier, toWinAmount, MathHelper.LinearInterpolation);
                interpolateAction.ValueChange += v => _panel.SetWin(v, _fractionalBet);
                actions.Add(interpolateAction);
            }

            // _totalWin is advanced here, when the sequence is built, not when it plays.
            double fromTotalWinAmount = _totalWin;
            _totalWin += toWinAmount;
            InterpolateAction<double> attachTotalWinInterpolateAction = new InterpolateAction<double>().WithParameters(
                IncreaseAmountDuration, fromTotalWinAmount, _totalWin, MathHelper.LinearInterpolation);
            attachTotalWinInterpolateAction.ValueChange += v => _panel.SetTotalWin(v, _fractionalBet);

            // The displayed balance starts at balance plus _winAmount minus the pre-multiplier win
            // and ends at balance plus _winAmount.
            balance += _winAmount;
            InterpolateAction<double> attachBalanceInterpolateAction = new InterpolateAction<double>().WithParameters(
                IncreaseAmountDuration, balance - toWinAmount / multiplier, balance, MathHelper.LinearInterpolation);
            attachBalanceInterpolateAction.ValueChange += v => _panel.SetBalance(v);

            actions.Add(new ParallelAction(attachTotalWinInterpolateAction, attachBalanceInterpolateAction, new FuncAction(() =>
            {
                // The session balance gains _winAmount in the same parallel step as the displayed
                // balance count-up.
                _gameSession.Balance += _winAmount;
            }, true)));
            actions.Add((new EmptyAction()).WithDuration(IncreaseAmountDuration));

            return new SequenceAction(actions);
        }

        public void EnableCustomBottomPanel(SpinResponseEx response)
        {
            if (_enabled)
            {
                return;
            }

            ChangePanelVisibility(true);

            _enabled = true;
            // The fractional flag is fixed at enable time for the whole free spins run.
            _fractionalBet = _betManager.CurrentBet.Value < 1;

            // The total starts from the response's FreeSpinsAmount, so the total shown includes
            // the amount the response already carries.
            _totalWin = response.FreeSpinsAmount;
            _panel.SetMultiplier(response.FreeSpinsMultiplier);
            _panel.SetWin(0, _fractionalBet);
            _panel.SetTotalWin(response.FreeSpinsAmount, _fractionalBet);
            _panel.SetBalance(_gameSession.Balance);

            // The standard bottom panel is hidden and the cheat area disabled while the custom
            // panel shows; DisableCustomBottomPanel sends the reverse signals.
            _machinesEventAggregator.HideBottomPanel.OnNext(Unit.Nothing);
            _machinesEventAggregator.DisableCheatArea.OnNext(Unit.Nothing);
        }

        public void DisableCustomBottomPanel(SpinResponseEx response)
        {
            if (!_enabled)
            {
                return;
            }

            ChangePanelVisibility(false);

            _enabled = false;
            _machinesEventAggregator.ShowBottomPanel.OnNext(Unit.Nothing);
            _machinesEventAggregator.EnableChaetArea.OnNext(Unit.Nothing);
        }

        private void OnStartFreeSpins(SpinResponseEx response, SpinResponseEx previous)
        {
            EnableCustomBottomPanel(response);
        }

        private void OnEndFreeSpins(SpinResponseEx response, SpinResponseEx previous)
        {
            DisableCustomBottomPanel(response);
        }
    }
}
