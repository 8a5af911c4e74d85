/*
 * Runs a pick game of fifteen positions in which each server response becomes round result
 * messages and, when the bonus closes, a finish message. `_pressedButtons` and `_failsCount` are
 * shared state filled in by restore (from step history) and by each round result. The finish
 * message reads them to split the icons into unpicked positions and picked losing positions.
 * `OnUserSelection` also uses `_pressedButtons` to block repeat picks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;
using Evtero.Ext;

namespace BRITEVEX.Machines.MiniGames
{
    internal class MiniGame254 : MiniGameBase
    {
        /// <summary>
        /// Holds every index picked so far, from restore and from each round. It drives
        /// duplicate-click rejection and the not-selected split at finish.
        /// </summary>
        private readonly List<int> _pressedButtons = new List<int>(Picks);
        /// <summary>
        /// One shared empty sequence, used as the value of the restore-related keys when nothing is
        /// restored.
        /// </summary>
        private readonly IEnumerable<object> _emptyList = Enumerable.Empty<object>();

        private const int Picks = 15;

        private const string WinDimmedEvent = "dim_win";
        private const string LoseDimmedEvent = "dim_lose";
        private const string WinRestoreEvent = "win_restore";
        private const string LoseRestoreEvent = "lose";

        private const string NotSelectedValuesKey = "NotSelectedValues";
        private const string NotSelectedIndexesKey = "NotSelectedIndexes";
        private const string NotSelectedEventsKey = "NotSelectedEvents";

        private const string RestoredValuesKey = "RestoredValues";
        private const string RestoredIndexesKey = "RestoredIndexes";
        private const string RestoredEventsKey = "RestoredEvents";

        private const string SelectedLoseIndexesKey = "SelectedLoseIndexes";
        private const string SelectedLoseEventsKey = "SelectedLoseEvents";

        private const string FailsCountKey = "FailsCount";

        /// <summary>
        /// Number of picks whose amount was zero. It is seeded from history on restore and raised
        /// by one per losing round.
        /// </summary>
        private int _failsCount;

        private const string LightPositionKey = "LightPosition";
        private const string SpaceShipPositionKey = "SpaceShipPosition";

        /// <summary>
        /// Maps a selection index to a pair: `Item1` is sent as `SpaceShipPosition` and `Item2` as
        /// `LightPosition`. Keys cover 0 to 14, matching `Picks`, so a selection outside that range
        /// throws `KeyNotFoundException` in `GetRoundResultMessage`. Example: selection 8 gives
        /// ship 2, light 1.
        /// </summary>
        private readonly Dictionary<int, Tuple<int, int>> _spaceShipAndLightPositions =
            new Dictionary<int, Tuple<int, int>>
            {
                { 0, Tuple.Create(0, 1) },
                { 1, Tuple.Create(1, 2) },
                { 7, Tuple.Create(1, 0) },
                { 2, Tuple.Create(2, 2) },
                { 8, Tuple.Create(2, 1) },
                { 12, Tuple.Create(2, 0) },
                { 3, Tuple.Create(3, 2) },
                { 9, Tuple.Create(3, 1) },
                { 13, Tuple.Create(3, 0) },
                { 4, Tuple.Create(4, 2) },
                { 10, Tuple.Create(4, 1) },
                { 14, Tuple.Create(4, 0) },
                { 5, Tuple.Create(5, 2) },
                { 11, Tuple.Create(5, 0) },
                { 6, Tuple.Create(6, 1) }
            };


        /// <summary>
        /// Fresh start: the restore and fail keys are all set to an empty sequence, so the client
        /// receives the keys with nothing in them.
        /// </summary>
        protected override void InitializeStartMessage(IRoundMessage initMessage, CommonResponse bonusMessage)
        {
            initMessage.Picks = Picks;
            initMessage.SetValue(RestoredIndexesKey, _emptyList);
            initMessage.SetValue(RestoredValuesKey, _emptyList);
            initMessage.SetValue(RestoredEventsKey, _emptyList);

            initMessage.SetValue(FailsCountKey, _emptyList);
        }

        protected override INextRoundMessage CreateRestoreMessages(CommonResponse bonusMessage)
        {
            var nextRoundMessage = new RoundMessage
            {
                Picks = Picks,
            };

            // Any history means a game is being resumed rather than started.
            if (bonusMessage.bonus_step_history != null && bonusMessage.bonus_step_history.Any())
            {
                // The running total is taken from the last history step only, truncated to int.
                nextRoundMessage.TotalWin = (int) bonusMessage.bonus_step_history.Last().amount;

                var restoredItems = bonusMessage.bonus_step_history.Select(h => new
                        {
                            Index = h.userSelection,
                            Value = (int) h.levelAmount
                        })
                    .ToArray();

                nextRoundMessage.SetValue(RestoredIndexesKey, restoredItems.Select(i => i.Index));
                nextRoundMessage.SetValue(RestoredValuesKey, restoredItems.Select(i => i.Value));
                nextRoundMessage.SetValue(RestoredEventsKey,
                    restoredItems.Select(i => GetRestoredItemEvent(i.Value)));

                // A step counts as a fail when its amount after the int cast is zero. For example,
                // history amounts 50, 0, 0 give `_failsCount` = 2.
                _failsCount = restoredItems.Count(i => i.Value == 0);
                // The fail count is sent as the sequence 1..n rather than a number, so 2 becomes
                // [1, 2]. An empty sequence is sent when there were no fails.
                nextRoundMessage.SetValue(FailsCountKey, _failsCount > 0 ? Enumerable.Range(1, _failsCount) : Enumerable.Empty<int>());

                // Restored picks are recorded so they cannot be chosen again and are excluded from
                // the not-selected list at finish.
                _pressedButtons.AddRange(restoredItems.Select(i => i.Index));
            }
            else
            {
                // Without history, the restore message looks exactly like a fresh start.
                InitializeStartMessage(nextRoundMessage, bonusMessage);
            }

            return new NextRoundMessage(1, nextRoundMessage);
        }

        protected override IEnumerable<IMessageCore> ConvertResponceToMessage(CommonResponse response, int localSelection)
        {
            // Only rounds after the first produce a pick result. A single response can yield both
            // a result and, when the state is `Closed`, a finish message.
            if (MiniGameEngine.CurrentRoundIndex > 0)
                yield return GetRoundResultMessage(response);

            if (GameState == BonusState.Closed)
                yield return GetFinishRoundMessages(response);
        }

        private IMessageCore GetRoundResultMessage(CommonResponse response)
        {
            // The selection is recorded first, so a finish message built from this same response
            // already treats it as pressed.
            _pressedButtons.Add(response.userSelection);

            // Any amount above zero is a win; zero or negative is a loss.
            var message = response.levelAmount > 0
                ? GetWinMessage(response)
                : GetLoseMessage(response);

            // The indexer throws for a selection that is not a key in the position table.
            message.SetValue(SpaceShipPositionKey, _spaceShipAndLightPositions[response.userSelection].Item1);
            message.SetValue(LightPositionKey, _spaceShipAndLightPositions[response.userSelection].Item2);

            return message;
        }

        private RoundMessage GetWinMessage(CommonResponse response)
        {
            var message = new RoundMessage
            {
                Result = MessageResult.Ok,
                SelectionArgs = GetSelectionArgs(response.userSelection),
                SelectedValue = (int) response.levelAmount,
                TotalWin = (int) response.amount
            };

            return message;
        }

        private RoundMessage GetLoseMessage(CommonResponse response)
        {
            var message = new RoundMessage
            {
                Result = MessageResult.Fail,
                SelectionArgs = GetSelectionArgs(response.userSelection),
            };

            // Pre-increment sends the new total, so the second loss carries 2. Here the value is a
            // plain int, while restore sends a sequence.
            message.SetValue(FailsCountKey, ++_failsCount);

            return message;
        }

        private IMessageCore GetFinishRoundMessages(CommonResponse response)
        {
            var message = new RoundMessage
            {
                Result = MessageResult.BonusFinish,
                TotalWin = (int) response.amount
            };

            // Icons are indexed by their position in `response.icons`. An icon is kept when no
            // pressed index equals its position; for example, pressed {3, 7} keeps every other
            // position.
            var notSelectedItems = response.icons.Select((value, index) => new
                {
                    Index = index,
                    Value = value
                })
                .Where(i => _pressedButtons.All(indexBtn => indexBtn != i.Index))
                .ToArray();

            message.SetValue(NotSelectedIndexesKey, notSelectedItems.Select(i => i.Index));
            message.SetValue(NotSelectedValuesKey, notSelectedItems.Select(i => i.Value));
            // Each unpicked icon gets a dimmed event by value, as chosen in
            // `GetNotSelectedItemEvent`.
            message.SetValue(NotSelectedEventsKey, notSelectedItems.Select(i => GetNotSelectedItemEvent(i.Value)));
            
            // Picked positions whose icon value is exactly zero. Only their indexes are sent.
            var selectedLoseItems = response.icons.Select((value, index) => new
                {
                    Index = index,
                    Value = value
                })
                .Where(i => _pressedButtons.Any(indexBtn => indexBtn == i.Index && i.Value == 0))
                .ToArray();

            message.SetValue(SelectedLoseIndexesKey, selectedLoseItems.Select(i => i.Index));
            
            return message;
        }

        /// <summary>
        /// Zero or negative values use the losing dimmed event; positive values use the winning
        /// one.
        /// </summary>
        private string GetNotSelectedItemEvent(int value)
        {
            return value <= 0
                ? LoseDimmedEvent
                : WinDimmedEvent;
        }

        /// <summary>
        /// Returns object so the restored events can be stored through `SetValue` alongside other
        /// sequences; zero or negative maps to the lose event.
        /// </summary>
        private object GetRestoredItemEvent(int value)
        {
            return value <= 0 ? LoseRestoreEvent : WinRestoreEvent;
        }

        /// <summary>
        /// Builds "amount X totalbet = totalWin". The amount is formatted without a fractional
        /// part, the other two with one.
        /// </summary>
        protected override string GetFormula(CommonResponse response)
        {
            return string.Format("{0} X {1} = {2}",
                response.amount.ToCommaSeparatedString(),
                response.totalbet.ToCommaSeparatedStringWithFractional(),
                response.totalWin.ToCommaSeparatedStringWithFractional());
        }

        protected override void OnUserSelection(object sender, SelectionEventArgs e)
        {
            // A position that was already picked, including restored picks, is ignored before base
            // handling runs.
            if (_pressedButtons.Contains(e.Index)) return;

            base.OnUserSelection(sender, e);
        }
    }
}
