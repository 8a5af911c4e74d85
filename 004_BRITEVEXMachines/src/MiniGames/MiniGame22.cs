/*
 * Runs a two-stage bonus game in which the first pick chooses a multiplier from the response icons
 * and later picks reveal up to MaxPicks items whose amounts are shown divided by that multiplier.
 * ConvertResponceToMessage turns each live server response into round messages, and
 * CreateRestoreMessages rebuilds the same screens from bonus_step_history after a reload. Both
 * paths fill _multiplier, _pressedButtons and _failsCount, and the result, finish and formula
 * methods read them later. So the multiplier round must be processed before any item round is
 * converted or any formula is built.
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
    internal class MiniGame22 : MiniGameBase
    {
        /// <summary>
        /// Used both as the list capacity and as the Picks value of every item-stage message.
        /// </summary>
        private const int MaxPicks = 18;

        /// <summary>
        /// Taken from the icon at the first selection's index and used as the divisor for every
        /// displayed amount.
        /// </summary>
        private int _multiplier;
        private int _failsCount;
        /// <summary>
        /// Item indices already picked, so GetFinishMessage reveals only the items left untouched.
        /// </summary>
        private List<int> _pressedButtons = new List<int>(MaxPicks);

        private Queue<int> _cards;
        protected Queue<int> Cards
        {
            get
            {
                // Created on first access as the numbers 1 to 14 in random order (sorted by fresh
                // Guids); each dequeue gives one card image number.
                return _cards ?? (_cards = new Queue<int>(Enumerable.Range(1, 14).OrderBy(_ => Guid.NewGuid())));
            }
        }

        protected override void InitializeStartMessage(IRoundMessage initMessage, CommonResponse bonusMessage)
        {
            // The opening round takes one pick, the multiplier choice; this is set before the base
            // call runs.
            initMessage.Picks = 1;

            base.InitializeStartMessage(initMessage, bonusMessage);
        }

        protected override INextRoundMessage CreateRestoreMessages(CommonResponse bonusMessage)
        {
            // Step 0 of the history is the multiplier choice, and its selection index plus one is
            // the round index the game resumes at, matching GetInitMessage.
            var firstSelection = bonusMessage.bonus_step_history[0].userSelection;
            var userClickCount = firstSelection + 1;

            // With only the multiplier step recorded, the game restarts at round 0. The multiplier
            // choice is replayed only when that step carries icons.
            if (bonusMessage.bonus_step_history.Length == 1)
            {
                if (bonusMessage.bonus_step_history[0].icons != null)
                {
                    RestoreMessages.Add(new RoundMessage { Result = MessageResult.StartBonusGame });
                    RestoreMessages.AddRange(GetInitMessage(firstSelection,
                        bonusMessage.bonus_step_history[0].icons.ToList()));
                }
                
                var firstRoundMessage = new RoundMessage();
                InitializeStartMessage(firstRoundMessage, bonusMessage);

                return new NextRoundMessage(0, firstRoundMessage);
            }

            var userSelectionMessage = new RoundMessage { Result = MessageResult.StartBonusGame };

            var userSelections = bonusMessage.bonus_step_history.Skip(1).ToArray();
            // Later steps are item picks; a levelAmount of zero counts as a fail.
            _multiplier = bonusMessage.bonus_step_history.First().icons[firstSelection];
            
            _pressedButtons.AddRange(userSelections.Select(i => i.userSelection));
            _failsCount = userSelections.Count(p => (int)p.levelAmount == 0);

            userSelectionMessage.Picks = MaxPicks;
            userSelectionMessage.SetValue("SelectedItemIdList", userSelections.Select(p => string.Format("item_{0}", p.userSelection)).ToList());
            // Integer division by the multiplier, so a levelAmount of 30 with multiplier 3 shows
            // 10.
            userSelectionMessage.SetValue("SelectedItemTextList", userSelections.Select(p => (int)(p.levelAmount / _multiplier)).ToList());
            userSelectionMessage.SetValue("ItemEventIdList", userSelections.Select(p => p.levelAmount > 0 ? "win" : "lose").ToList());

            userSelectionMessage.SetValue("WinSoundEventId", userSelections.Any(p => p.levelAmount > 0) ? "win" : "default");
            userSelectionMessage.SetValue("LoseSoundEventId", userSelections.Any(p => (int)p.levelAmount == 0) ? "lose" : "default");
            userSelectionMessage.SetValue("FailsCountList", Enumerable.Range(1, _failsCount).Select(i => string.Format("fail_{0}", i)).ToList());

            // Card images are assigned, one per restored pick, only when the first selection index
            // was 0.
            if (userClickCount == 1)
                userSelectionMessage.SetValue("SelectedItemStates", userSelections.Select(_ => string.Format("image_{0}", Cards.Dequeue())));

            RestoreMessages.Add(userSelectionMessage);

            var finishMessage = new RoundMessage();
            finishMessage.SetValue("MultiplierValue", string.Format("x{0}", _multiplier));
            // The last step's cumulative amount is the running total; for example, 90 with
            // multiplier 3 gives 30.
            finishMessage.TotalWin = (int)userSelections.Last().amount / _multiplier;
            finishMessage.Picks = MaxPicks;

            return new NextRoundMessage(userClickCount, finishMessage);
        }

        protected override IEnumerable<IMessageCore> ConvertResponceToMessage(CommonResponse response, int localSelection)
        {
            // Round 0 is the multiplier choice; every later round is an item pick.
            if (MiniGameEngine.CurrentRoundIndex == 0)
            {
                foreach (var message in GetInitMessage(localSelection, response.icons.ToList()))
                    yield return message;
            }
            else
            {
                // This is an iterator, so the selection is recorded and the fail count updated
                // only when the caller enumerates the result.
                _pressedButtons.Add(localSelection);

                var totalWin = (int)response.amount;
                var selectedValue = (int)response.levelAmount;

                IRoundMessage roundMessage = GetRoundMessage(totalWin, selectedValue, response.userSelection);

                if (selectedValue > 0)
                {
                    roundMessage.Result = MessageResult.Win;

                    // Only a win in the first item round also yields a card-reveal message, ahead
                    // of the round result.
                    if (MiniGameEngine.CurrentRoundIndex == 1)
                        yield return GetCustomMessage(response.userSelection);
                }
                else
                {
                    roundMessage.Result = MessageResult.Lose;
                    roundMessage.SetValue("FailsCount", ++_failsCount);
                }

                yield return roundMessage;
            }

            // Once the server closes the bonus, the unpicked items are revealed and the finish
            // message is appended.
            if (GameState == BonusState.Closed)
            {
                foreach (var message in GetFinishMessage(response.icons))
                    yield return message;

                yield return new RoundMessage { Result = MessageResult.FinishBonusGame };
            }
        }

        private IEnumerable<IMessageCore> GetInitMessage(int localSelection, List<int> icons)
        {
            var userSelectionMessage = new RoundMessage
            {
                Result = MessageResult.Win,
                SelectedValue = localSelection,
                SelectionArgs = GetSelectionArgs(localSelection),
                AllValues = icons.Select(i => string.Format("x{0}", i))
            };

            yield return userSelectionMessage;

            // The multiplier is stored only after the first message has been consumed, so a caller
            // that stops enumerating early leaves it unset.
            _multiplier = icons[localSelection];

            var cardMessage = new RoundMessage();
            cardMessage.Picks = MaxPicks;
            cardMessage.SetValue("MultiplierValue", string.Format("x{0}", _multiplier));

            // The next round index is the selection index plus one, the same value
            // CreateRestoreMessages derives from history.
            yield return new NextRoundMessage(localSelection + 1, cardMessage);
        }

        protected virtual IRoundMessage GetRoundMessage(int totalWin, int selectedValue, int selectionIndex)
        {
            // Both values use integer division by the multiplier, so a totalWin of 45 with
            // multiplier 3 gives 15.
            return new RoundMessage
            {
                TotalWin = totalWin / _multiplier,
                Picks = MaxPicks,
                SelectedValue = selectedValue / _multiplier,
                SelectionArgs = GetSelectionArgs(selectionIndex)
            };
        }

        protected virtual IEnumerable<IMessageCore> GetFinishMessage(int[] values)
        {
            var messages = new List<IMessageCore>(0);

            if (values.Any())
            {
                // Indices here are icon positions and are compared against the recorded item
                // selections; an empty array yields no messages.
                for (var i = 0; i < values.Length; i++)
                {
                    if (!_pressedButtons.Contains(i))
                    {
                        var message = new RoundMessage { Result = MessageResult.ShowFinish };
                        message.SetValue("ItemId", i);
                        message.SetValue("ItemValue", values[i]);
                        message.SetValue("ItemEvent", values[i] > 0 ? "dim_points" : "dim_lose");
                        messages.Add(message);
                    }
                }
            }

            return messages;
        }

        protected virtual IMessageCore GetCustomMessage(int index)
        {
            var message = new RoundMessage { Result = MessageResult.SelectCard };
            message.SetValue("SelectedItemId", string.Format("item_{0}", index));
            message.SetValue("SelectedItemState", string.Format("image_{0}", Cards.Dequeue()));
            return message;
        }

        protected override string GetFormula(CommonResponse response)
        {
            // Builds "base X multiplier X bet = total win", where base is the amount divided by
            // the multiplier.
            return string.Format("{0} X {1} X {2} = {3}",
                (response.amount / _multiplier).ToCommaSeparatedString(),
                _multiplier,
                response.totalbet.ToCommaSeparatedStringWithFractional(),
                response.totalWin.ToCommaSeparatedStringWithFractional());
        }

        protected override IRoundMessage GetFinishMessage(CommonResponse response)
        {
            var message = new RoundMessage();
            message.SetValue("FinishFormula", GetBonusGameFormula(response));
            message.SetValue("TotalWinResult", response.totalWin.ToCommaSeparatedStringWithFractional());

            return message;
        }

        private string GetBonusGameFormula(CommonResponse response)
        {
            // Unlike GetFormula, the multiplier is shown as the character at that index of
            // "_abcde", so multiplier 2 gives 'b'. The multiplier must be between 0 and 5 here.
            return string.Format("{0} X {1} X {2} = {3}",
                (response.amount / _multiplier).ToCommaSeparatedString(),
                "_abcde"[_multiplier],
                response.totalbet.ToCommaSeparatedStringWithFractional(),
                response.totalWin.ToCommaSeparatedStringWithFractional());
        }
    }
}
