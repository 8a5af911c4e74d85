/*
 * Converts server responses for a single-round pick bonus into engine messages, rescaling every
 * amount from the server's multiplier to the current bet value. The start or restore message
 * carries 15 picks, the total win, fails and a state for each cell. Each pick response becomes one
 * round message, and once the bonus closes a final message reveals every cell in a dimmed state.
 * The _isRestore flag is set by a restore and cleared by the next state build, so the
 * "egg_recovery" state appears only in the first board built after a restore.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero.Ext;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames
{
    public class MiniGame283 : MiniGameBase
    {
        public const string BetMultiplierKey = "MiniGame283BetMultiplierKey";
        private const string ConfigFinishPopupStateKey = "WinState";
        private const string ConfigFailsKey = "Fails";

        private const string BtnFailState = "lose";
        private const string BtnWinState = "win";
        private const string BtnBigWinState = "bigWin";

        private const string EggRecoveryWinState = "egg_recovery";

        private const string BtnDimFailState = "dimmed_lose";
        private const string BtnDimWinState = "dimmed";
        private const string BtnDimBigWinState = "dimmed_egg";
        private const string FinishBigWin = "win_big";

        /// <summary>
        /// Taken from the spin's bet in InitializeStartMessage and used by every later scaling and
        /// by the formula.
        /// </summary>
        private int _multiplier;
        private bool _isRestore;

        protected override void InitializeStartMessage(IRoundMessage initMessage,
            CommonResponse bonusMessage)
        {
            base.InitializeStartMessage(initMessage, bonusMessage);

            _multiplier = AdditionalParams.SpinResponse.Bet.MultiplierValue;
            // The pick count is fixed at 15 and does not depend on the response.
            initMessage.Picks = 15;
            initMessage.TotalWin = GetCorrectWinValue(bonusMessage.amount, _multiplier);

            int[] values = null;
            if (bonusMessage.values != null)
                values = bonusMessage.values.Select(v => GetCorrectWinValue(v, _multiplier)).ToArray();

            var icons = bonusMessage.icons;
            // Fails are only reported when the response carries values, otherwise they are 0.
            SetFails(initMessage, values != null ? bonusMessage.failsCount : 0);
            if (bonusMessage.icons != null)
            {
				// Positions whose icon appears in the JACKPOT values are treated as eggs, and
				// their scaled values are collected.
				var additionalEgg = bonusMessage.GetAdditionalValues("JACKPOT");
                var eggValues = new List<int>();
                for (var i = 0; i < icons.Length; i++)
                {
                    if (additionalEgg != null && additionalEgg.Contains(icons[i]) && values != null)
                        eggValues.Add(values[i]);
                }

                // With no values, an empty list is passed, so no states are produced.
                SetStatesAndValues(initMessage, values ?? new int[0], eggValues, false);
                initMessage.SelectionArgs = new SelectionEventArgs(icons);
            }
        }

        protected override INextRoundMessage CreateRestoreMessages(CommonResponse bonusMessage)
        {
            // Set before InitializeStartMessage so that SetStatesAndValues picks "egg_recovery"
            // for egg cells.
            _isRestore = true;
            var roundMessage = new RoundMessage();
            InitializeStartMessage(roundMessage, bonusMessage);
            return new NextRoundMessage(1, roundMessage);
        }

        protected override IEnumerable<IMessageCore> ConvertResponceToMessage(CommonResponse response, int localSelection)
        {
            var sum = GetCorrectWinValue(response.amount, _multiplier);
            var eggSum = GetCorrectWinValue(response.levelAmount, _multiplier);

            yield return GetCustomRoundMessage(sum, eggSum, response.userSelection, response.failsCount,
                response.jackpot > 0);

            // Only after the bonus closes is every cell revealed, using additionalIcons as the egg
            // values.
            if (GameState == BonusState.Closed)
            {
                var icons = response.icons.Select(i => GetCorrectWinValue(i, _multiplier)).ToList();
                var coins = response.additionalIcons.Select(v => GetCorrectWinValue(Convert.ToInt32(v), _multiplier)).ToList();
                yield return GetLastRoundMessage(icons, coins);
            }
        }

        protected override string GetFormula(CommonResponse response)
        {
            return string.Format("{0} x {1} = {2}",
                (response.totalWin / _multiplier).ToCommaSeparatedString(),
                ((double)_multiplier).ToCommaSeparatedStringWithFractional(),
                response.totalWin.ToCommaSeparatedStringWithFractional());
        }

        protected override IRoundMessage GetFinishMessage(CommonResponse response)
        {
            var roundMessage = base.GetFinishMessage(response);
            roundMessage.SetValue(ConfigFinishPopupStateKey, FinishBigWin);
            return roundMessage;
        }
        
        private IMessageCore GetLastRoundMessage(IList<int> icons, ICollection<int> eggValues)
        {
            var roundMessage = new RoundMessage(MessageResult.HappyEnd);
            SetStatesAndValues(roundMessage, icons, eggValues, true);
            return roundMessage;
        }

        private IRoundMessage GetCustomRoundMessage(int totalWin, int selectedValue, int selectionIndex, int failCount,
            bool isEgg)
        {
            IRoundMessage eventArgs = GetRoundMessage(totalWin, 0, selectedValue, selectionIndex);
            // A zero pick value counts as a miss and reports fails; otherwise a jackpot gives Win
            // and a plain value gives Success.
            if (selectedValue == 0)
            {
                eventArgs.Result = MessageResult.NotFound;
                SetFails(eventArgs, failCount);
            }
            else
            {
                eventArgs.Result = isEgg ? MessageResult.Win : MessageResult.Success;
            }
            return eventArgs;
        }

        private static void SetFails(IRoundMessage message, int fails)
        {
            message.SetValue(ConfigFailsKey, fails);
        }

        private int GetCorrectWinValue(double initValue, double multiplier)
        {
            // For example, 200 with multiplier 2 and bet value 5 gives (200 / 2) * 5 = 500,
            // truncated to an int. A multiplier of zero or less gives 0.
            if (multiplier > 0)
            {
                return (int)((initValue / multiplier) * AdditionalParams.SpinResponse.Bet.BetValue);
            }
            return 0;
        }

        private void SetStatesAndValues(IRoundMessage message, IList<int> values, ICollection<int> eggValues,
            bool useDimValues)
        {
            var winState = BtnWinState;
            var failState = BtnFailState;
            var bigWinState = BtnBigWinState;
            // Dimmed states are used for the final reveal, and the bright states for live or
            // restored boards.
            if (useDimValues)
            {
                winState = BtnDimWinState;
                failState = BtnDimFailState;
                bigWinState = BtnDimBigWinState;
            }

            var states = new List<string>();
            foreach (var value in values)
            {
                var state = failState;
                if (value > 0)
                {
                    // Eggs are matched by value rather than position, so any cell whose value
                    // equals an egg value gets the egg state.
                    state = eggValues != null && eggValues.Contains(value)
                        ? _isRestore ? EggRecoveryWinState : bigWinState
                        : winState;
                }
                states.Add(state);
            }
            message.AllValues = values.Cast<object>();
            message.States = states;
            // Cleared here, so only the first build after a restore uses "egg_recovery". If the
            // restore response had no icons, the flag stays set until the next build.
            _isRestore = false;
        }
    }
}
