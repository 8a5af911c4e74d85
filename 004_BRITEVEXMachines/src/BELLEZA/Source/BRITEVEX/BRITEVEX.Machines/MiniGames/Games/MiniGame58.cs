/*
 * Runs a four-step pick game against the server. At each step the player picks one item: a
 * positive icon at that choice is a win that moves on to the next round, and any other value ends
 * the game as a loss. _currentStep tracks progress, and ConvertResponceToMessage returns a win,
 * big-win or lose message, each built by GetCommonMessage. GetCommonMessage also sorts the items
 * not picked into win and lose ids. A win on the fourth step yields BigWin with no further round,
 * and GetFinishMessage reports "win" or "lose" from _isLose.
 */
using System.Collections.Generic;
using Autofac;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames
{
    internal class MiniGame27 : MiniGameBase
    {
        /// <summary>
        /// Set by a losing pick and read only when the finish message is built.
        /// </summary>
        private bool _isLose;
        private const string Texts = "Texts";
        private const string CurrentStep = "CurrentStep";
        private const string WinIds = "WinIds";
        private const string LoseIds = "LoseIds";
        private const string State = "State";
        /// <summary>
        /// Zero-based count of steps already won; it is sent as "CurrentStep" and decides which
        /// round a restore resumes at.
        /// </summary>
        private Steps _currentStep;

        protected override void InitializeStartMessage(IRoundMessage initMessage, CommonResponse bonusMessage)
        {
            // Every start resets progress to the first step.
            _currentStep = Steps.First;
            initMessage.SetValue(CurrentStep, (int) _currentStep);
            base.InitializeStartMessage(initMessage, bonusMessage);
        }

        protected override INextRoundMessage CreateRestoreMessages(CommonResponse bonusMessage)
        {
            if (bonusMessage.bonus_step_history.Length == 0)
            {
                var startMessage = new RoundMessage();
                InitializeStartMessage(startMessage, bonusMessage);
                return new NextRoundMessage(0, startMessage);
            }
            // The history length is read as the step value. For example, two played steps give
            // value 2, the last response is history[1], and play resumes at round 3.
            _currentStep = (Steps) (bonusMessage.bonus_step_history.Length);
            var lastStepResponse = bonusMessage.bonus_step_history[(int) _currentStep - 1];

            // ToFreeSpins carrying the step is replayed first, and the returned RoundComplete
            // carries the last amount as the total win.
            var playerSelection = new RoundMessage(MessageResult.ToFreeSpins);
            playerSelection.SetValue(CurrentStep, (int) _currentStep);
            RestoreMessages.Add(playerSelection);

            var restoreMessage = new RoundMessage { Result = MessageResult.RoundComplete, TotalWin = (int) lastStepResponse.amount };
            restoreMessage.SetValue(CurrentStep, (int) _currentStep);

            return new NextRoundMessage((int) _currentStep + 1, restoreMessage);
        }

        protected override IEnumerable<IMessageCore> ConvertResponceToMessage(CommonResponse bonusMessage,
            int localSelection)
        {
            // A win on the fourth step ends the game with BigWin and no next round.
            if (_currentStep == Steps.Fourth && bonusMessage.icons[localSelection] > 0)
            {
                yield return GetBigWinMessage(bonusMessage);
                yield break;
            }

            if (bonusMessage.icons[localSelection] > 0)
            {
                yield return GetWinMessage(bonusMessage);
                if (_currentStep == Steps.Fourth)
                {
                    yield break;
                }
                // The step advances before the next-round message is built, so that message
                // carries the new step: a win on First moves to Second at the next round index.
                _currentStep++;
                yield return GetNextRoundMessage(bonusMessage, MiniGameEngine.CurrentRoundIndex + 1);
                yield break;
            }
            // A zero or negative icon counts as a loss.
            _isLose = true;
            yield return GetLoseMessage(bonusMessage);
        }

        private IMessageCore GetBigWinMessage(CommonResponse response)
        {
            var message = GetCommonMessage(response);
            message.Result = MessageResult.BigWin;

            return message;
        }

        private IMessageCore GetWinMessage(CommonResponse response)
        {
            var message = GetCommonMessage(response);
            message.Result = MessageResult.PickComplete;
            message.SetValue(CurrentStep, (int) _currentStep);
            return message;
        }

        private IMessageCore GetLoseMessage(CommonResponse response)
        {
            var message = GetCommonMessage(response);
            message.Result = MessageResult.RowSelected;
            message.SetValue(CurrentStep, (int) _currentStep);
            return message;
        }

        /// <summary>
        /// Example for the items not picked: icons [0, 5, 0, 3] with userSelection 1 give winIds
        /// [item_3], Texts [3] and loseIds [item_0, item_2]; the selected item appears in neither
        /// list.
        /// </summary>
        private RoundMessage GetCommonMessage(CommonResponse response)
        {
            var message = new RoundMessage
            {
                SelectedValue = (int) response.levelAmount,
                SelectionArgs = new SelectionEventArgs(response.userSelection, -1),
                TotalWin = (int) response.amount
            };

            var winIds = new List<string>();
            var loseIds = new List<string>();
            var textIndexes = new List<int>();
            for (var i = 0; i < response.icons.Length; i++)
            {
                if (i == response.userSelection) continue;
                if (response.icons[i] > 0)
                {
                    winIds.Add("item_" + i);
                    textIndexes.Add(response.icons[i]);
                }
                else
                    loseIds.Add("item_" + i);
            }

            message.SetValue(Texts, textIndexes);
            message.SetValue(WinIds, winIds);
            message.SetValue(LoseIds, loseIds);

            return message;
        }

        /// <summary>
        /// Every next round allows exactly one pick.
        /// </summary>
        private NextRoundMessage GetNextRoundMessage(CommonResponse response, int roundIndex)
        {
            var nextRoundMessage = new RoundMessage
            {
                Result = MessageResult.RoundComplete,
                TotalWin = (int) response.amount,
                Picks = 1
            };
            nextRoundMessage.SetValue(CurrentStep, (int) _currentStep);
            return new NextRoundMessage(roundIndex, nextRoundMessage);
        }

        /// <summary>
        /// End-popup rounds skip the finish animation.
        /// </summary>
        protected override NextRoundMessage GetNextRoundMessageForEndPopup(int lastIndex, IRoundMessage message)
        {
            var nextRoundMessage = base.GetNextRoundMessageForEndPopup(lastIndex, message);
            nextRoundMessage.PlayFinishAnimation = false;

            return nextRoundMessage;
        }

        protected override IRoundMessage GetFinishMessage(CommonResponse response)
        {
            var roundMessage = base.GetFinishMessage(response);
            roundMessage.SetValue(State, _isLose ? "lose" : "win");
            return roundMessage;
        }

        /// <summary>
        /// The numeric values 0 to 3 matter because they are sent as "CurrentStep" and derived from
        /// the history length on restore.
        /// </summary>
        private enum Steps
        {
            First,
            Second,
            Third,
            Fourth
        }
    }
}
