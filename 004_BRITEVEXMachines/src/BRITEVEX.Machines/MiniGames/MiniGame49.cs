/*
 * Drives a single-pick-per-round bonus game by turning server responses into ordered round
 * messages for the minigame engine. Each response is wrapped in CashResponseWrapper and then
 * yields, in order, the pick result, a top-panel total, the reveal of unpicked items and, unless
 * the bonus is closed, the next round setup. A big win clears the picked item first and then
 * reveals extra bonus items as SelectionReady messages, which OnRoundReady turns back into
 * ClearSelection. A restored session resumes from the length of the step history.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.MiniGames.InfraMiniGame49;
using BRITEVEX.Shared.API.Internal.Request;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames
{
    internal class MiniGame49 : MiniGameBase
    {
        #region Constant Fields

        /// <summary>
        /// Both the start message and every next-round message allow exactly this many selections
        /// per round.
        /// </summary>
        private const int Picks = 1;

        private const string WinEvent = "win";
        private const string BigWinEvent = "bigwin";
        private const string LoseEvent = "lose";

        /// <summary>
        /// Events for items the player did not pick, chosen by item value in
        /// GetNotSelectedItemEvent: positive is a win, negative a big win, zero a lose.
        /// </summary>
        private const string WinDimmedEvent = "dim_0";
        private const string BigWinDimmedEvent = "dim_1";
        private const string LoseDimmedEvent = "dim_2";

        private const string WinSoundEvent = nameof(WinSoundEvent);

        private const string SelectedItemEventKey = "SelectedItemEvent";
        private const string NotSelectedValuesKey = "NotSelectedValues";
        private const string NotSelectedIndexesKey = "NotSelectedIndexes";
        private const string NotSelectedEventsKey = "NotSelectedEvents";
        private const string NotSelectedBigWinIndexKey = "NotSelectedBigWinIndex";

        private const string RoundIndexKey = "RoundIndex";
        private const string NextRoundIndexKey = "NextRoundIndex";
        private const string WinTypeKey = "WinType";

        #endregion

        #region Message Implementation

        /// <summary>
        /// The empty RoundIndex list gives the first round no round-index entry, matching what
        /// GetWinMessage sends when no index applies.
        /// </summary>
        protected override void InitializeStartMessage(IRoundMessage initMessage,
                                                       CommonResponse bonusMessage)
        {
            initMessage.Picks = Picks;
            initMessage.SetValue(RoundIndexKey, _emptyStringList);
        }

        protected override INextRoundMessage CreateRestoreMessages(CommonResponse bonusMessage)
        {
            // Each completed step adds one history entry, so with two entries the game resumes at
            // round 3.
            int roundIndex = bonusMessage.bonus_step_history != null
                                 ? bonusMessage.bonus_step_history.Length
                                 : 0;
            // The last entry's amount is used as the running total, e.g. last amount 150 restores
            // with TotalWin 150; an empty or null history restores with 0.
            int totalWin = bonusMessage.bonus_step_history != null && bonusMessage.bonus_step_history.Any()
                               ? (int) bonusMessage.bonus_step_history.Last().amount
                               : 0;
            return GetNextRoundMessage(roundIndex + 1, totalWin);
        }

        protected override IEnumerable<IMessageCore> ConvertResponceToMessage(CommonResponse response,
                                                                              int localSelection)
        {
            // Nothing is yielded while the round index is zero, so responses received before the
            // first round produce no messages.
            if (MiniGameEngine.CurrentRoundIndex > 0)
            {
                var cashResponse = new CashResponseWrapper(response);

                foreach (IMessageCore msg in GetRoundResultMessage(cashResponse, MiniGameEngine.CurrentRoundIndex))
                    yield return msg;
                yield return GetFillTopPanelMessage((int) response.amount);

                // With LastRoundIndex 4, current round 2 gives next 3, while current round 3 gives
                // 4, which is not below 4, so it becomes 0, as does any value once the bonus is
                // closed.
                int nextRoundIndex = MiniGameEngine.CurrentRoundIndex + 1;
                nextRoundIndex = nextRoundIndex < MiniGameEngine.LastRoundIndex &&
                                 GameState != BonusState.Closed
                                     ? nextRoundIndex
                                     : 0;
                // The reveal of unpicked items is sent before the closed check, so it still
                // appears when the bonus ends on this pick.
                foreach (IMessageCore msg in GetFinishRoundMessages(cashResponse, nextRoundIndex))
                    yield return msg;
                if (GameState == BonusState.Closed)
                    yield break;

                // Only the round just before LastRoundIndex sends End; nextRoundIndex is already 0
                // there, so the message that follows carries round 0.
                if (MiniGameEngine.CurrentRoundIndex == MiniGameEngine.LastRoundIndex - 1)
                    yield return new RoundMessage(MessageResult.End);

                yield return GetNextRoundMessage(nextRoundIndex, (int) response.amount);
            }
        }

        private IEnumerable<IMessageCore> GetRoundResultMessage(CashResponseWrapper cashResponse,
                                                                int currentRoundIndex)
        {
            // On a big win the picked item is cleared before its win message, and the bonus items
            // follow after it.
            if (cashResponse.IsBigWin)
                yield return new RoundMessage {
                    Result = MessageResult.ClearSelection,
                    SelectionArgs = GetSelectionArgs(cashResponse.SelectedItem.Item1)
                };
            yield return GetWinMessage(cashResponse, currentRoundIndex);
            if (cashResponse.IsBigWin)
                foreach (IMessageCore msg in GetWinBonusItemsMessage(cashResponse))
                    yield return msg;
        }

        private IMessageCore GetWinMessage(CashResponseWrapper cashResponse, int roundIndex)
        {
            var roundMessage = new RoundMessage {
                Result = MessageResult.Win,
                SelectionArgs = GetSelectionArgs(cashResponse.SelectedItem.Item1),
                SelectedValue = cashResponse.SelectedItem.Item2
            };
            roundMessage.SetValue(SelectedItemEventKey, GetWinEvent(cashResponse));
            // The round index is attached only when a big win leaves rounds remaining; every other
            // result sends an empty list.
            roundMessage.SetValue(RoundIndexKey, cashResponse.IsBigWin && !cashResponse.IsLastRound
                                                     ? new[] { roundIndex }
                                                     : _emptyIntList);
            roundMessage.SetValue(WinSoundEvent, GetWinSoundEvent(cashResponse));
            return roundMessage;
        }

        private IEnumerable<IMessageCore> GetWinBonusItemsMessage(CashResponseWrapper cashResponse)
        {
            // Each bonus item is sent as SelectionReady with the plain win event and sound;
            // OnRoundReady later resends it as ClearSelection.
            foreach (Tuple<int, int> item in cashResponse.BigWinBonusItems)
            {
                var roundMessage = new RoundMessage {
                    Result = MessageResult.SelectionReady,
                    SelectionArgs = GetSelectionArgs(item.Item1),
                    SelectedValue = item.Item2
                };
                roundMessage.SetValue(SelectedItemEventKey, WinEvent);
                roundMessage.SetValue(WinSoundEvent, WinEvent);
                roundMessage.SetValue(RoundIndexKey, _emptyIntList);
                yield return roundMessage;
            }
        }

        private IEnumerable<IMessageCore> GetFinishRoundMessages(CashResponseWrapper cashResponse,
                                                                 int nextRoundIndex)
        {
            var notSelectedMessage = new RoundMessage { Result = MessageResult.OpenNotSelected };
            // Materialised once so the three Select projections and the big-win search all read
            // the same items.
            Tuple<int, int>[] notSelectedItems = cashResponse.NotSelectedItems.ToArray();
            notSelectedMessage.SetValue(NotSelectedIndexesKey, notSelectedItems.Select(i => i.Item1));
            notSelectedMessage.SetValue(NotSelectedValuesKey, notSelectedItems.Select(i => i.Item2));
            notSelectedMessage.SetValue(NotSelectedEventsKey,
                                        notSelectedItems.Select(i => GetNotSelectedItemEvent(i.Item2)));
            // A negative value marks a big-win item; only the first one found raises
            // NotSelectedBigWinClicked, which is yielded before the reveal message.
            Tuple<int, int> notSelectedBigWinItem = notSelectedItems.FirstOrDefault(i => i.Item2 < 0);
            if (notSelectedBigWinItem != null)
            {
                var notSelectedBigWinMessage =
                    new RoundMessage(MessageResult.NotSelectedBigWinClicked);
                notSelectedBigWinMessage.SetValue(NotSelectedBigWinIndexKey, notSelectedBigWinItem.Item1);
                yield return notSelectedBigWinMessage;
            }

            // NextRoundIndex is set on the reveal message after the big-win notice is yielded, but
            // that object is only yielded afterwards, so it still carries the value; 0 sends an
            // empty list.
            notSelectedMessage.SetValue(NextRoundIndexKey, nextRoundIndex > 0
                                                               ? new[] { nextRoundIndex }
                                                               : _emptyIntList);
            yield return notSelectedMessage;
        }

        private IMessageCore GetFillTopPanelMessage(int totalWin)
        {
            return new RoundMessage {
                Result = MessageResult.GameResultWin,
                TotalWin = totalWin
            };
        }

        private INextRoundMessage GetNextRoundMessage(int roundIndex, int totalWin)
        {
            var roundMessage = new RoundMessage {
                Picks = Picks,
                TotalWin = totalWin
            };
            roundMessage.SetValue(RoundIndexKey, roundIndex);
            return new NextRoundMessage(roundIndex, roundMessage);
        }

        /// <summary>
        /// Lose is checked before big win, so a response flagged as both gives the lose event.
        /// </summary>
        private string GetWinEvent(CashResponseWrapper cashResponse)
        {
            if (cashResponse.IsLose)
                return LoseEvent;
            if (cashResponse.IsBigWin)
                return BigWinEvent;
            return WinEvent;
        }

        /// <summary>
        /// Returns object because a lose sends an empty string list (no sound) while other results
        /// send the event name string.
        /// </summary>
        private object GetWinSoundEvent(CashResponseWrapper cashResponse)
        {
            if (cashResponse.IsLose)
                return _emptyStringList;
            return GetWinEvent(cashResponse);
        }

        private string GetNotSelectedItemEvent(int value)
        {
            if (value > 0)
                return WinDimmedEvent;
            if (value < 0)
                return BigWinDimmedEvent;
            return LoseDimmedEvent;
        }

        #endregion

        #region Overrides

        protected override void OnRoundReady(RoundReadyEventArgs e)
        {
            // Only SelectionReady rounds, the big-win bonus items, are relabelled ClearSelection
            // and handed back to the engine, so revealed bonus items are then cleared.
            if (e.RoundContext.Result == MessageResult.SelectionReady)
            {
                IRoundMessage roundMessage = e.RoundContext;
                roundMessage.Result = MessageResult.ClearSelection;
                MiniGameEngine.ProceedMessage(roundMessage, true);
            }
        }

        protected override IRoundMessage GetFinishMessage(CommonResponse response)
        {
            IRoundMessage message = base.GetFinishMessage(response);
            // Finishing on the round before LastRoundIndex is reported as a win type; finishing on
            // any earlier round is reported as lose.
            string winType = MiniGameEngine.CurrentRoundIndex == MiniGameEngine.LastRoundIndex - 1
                                 ? WinEvent
                                 : LoseEvent;
            message.SetValue(WinTypeKey, winType);
            return message;
        }

        #endregion

        #region Convenience Fields

        /// <summary>
        /// Shared empty sequences used wherever a message key must carry a value but has nothing to
        /// list.
        /// </summary>
        private readonly IEnumerable<int> _emptyIntList = Enumerable.Empty<int>();
        private readonly IEnumerable<string> _emptyStringList = Enumerable.Empty<string>();

        #endregion
    }
}
