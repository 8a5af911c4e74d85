/*
 * Drives one pick game by turning server responses into round messages for the shared mini-game
 * engine. A response with exactly three icons is the intro choice: it is echoed and followed by a
 * start round, which sorts the server's prize values and derives the pick budget from the chosen
 * icon. Any other response is a pick in progress, reported as a win or a fail. The sorted prize
 * array and the running fail count are kept between calls, so restore or intro must run before
 * pick rounds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using BRITEVEX.Machines.MiniGames.Infra;
using ReelsEngine.API.DynamicStructures;
using SYDENOR.Common.DynamicServices.Api.Infrastructure;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames
{
    // ReSharper disable once InconsistentNaming
    class MiniGame307 : MiniGameBase
    {
        /// <summary>
        /// Prize values, sorted ascending; a winning pick is reported as its index in this array.
        /// </summary>
        private int[] _winValues;
        /// <summary>
        /// Fails so far, seeded on restore and pre-incremented on each losing pick, so the first
        /// fail after a fresh start reports 1.
        /// </summary>
        private int _failsCount;

        protected override INextRoundMessage CreateRestoreMessages(CommonResponse response)
        {
            // The pattern test also rejects null, so no pick-history message is added when there
            // is no history.
            if( response.additionalIcons is object[])
            {
                // Example: history [5, 0, 10, 0] gives two fails, SelectedValue 2, OtherValues
                // 1..2 and AllValues win, lose, win, lose.
                _failsCount = response.additionalIcons.Count(x => Convert.ToInt32(x) == 0);
                RestoreMessages.Add(new RoundMessage(MessageResult.Nothing)
                {
                    SelectionArgs = new SelectionEventArgs(response.icons),
                    SelectedValue = response.additionalIcons.Length -  _failsCount,
                    OtherValues = Enumerable.Range(1, _failsCount).OfType<object>(),
                    AllValues = response.additionalIcons
                        .Select(x => Convert.ToInt32(x) > 0 ? "win" : "lose")
                });
            }
            return new NextRoundMessage(1, GetStartRaundMessage(response));
        }

        private IRoundMessage GetStartRaundMessage(CommonResponse response)
        {
            _winValues = response.values;
            // Sorts in place, so response.values shares the new order.
            Array.Sort(_winValues);
            // When restoring, the chosen icon is read from the FAILS list at the NUMBER_OF_ROOM
            // position instead of the user selection.
            var selectedIcon = GameState == BonusState.Restored
                ? response.GetAdditionalValues("FAILS")[Convert.ToInt32(response.GetAdditionalValue<object>("NUMBER_OF_ROOM"))]
                : response.icons[response.userSelection];
            return new RoundMessage
            {
                Picks = _winValues.Length + (selectedIcon - 1),
                SelectedValue = selectedIcon,
                AllValues = _winValues.OfType<object>()
            };
        }

        protected override IEnumerable<IMessageCore> ConvertResponceToMessage(CommonResponse response, int localSelection)
        {
            // Only the intro response carries three icons; null or any other length is treated as
            // a pick.
            if (response.icons == null || response.icons.Length != 3)
            {
                return ConvertRoundResponceToMessage(response);
            }
            return ConvertIntroResponceToMessage(response);
        }

        private IEnumerable<IMessageCore> ConvertIntroResponceToMessage(CommonResponse response)
        {
            yield return new RoundMessage
            {
                SelectionArgs = GetSelectionArgs(response.userSelection),
                AllValues = response.icons.OfType<object>()
            };
            yield return new NextRoundMessage(1, GetStartRaundMessage(response));
        }

        private IEnumerable<IMessageCore> ConvertRoundResponceToMessage(CommonResponse response)
        {
            // Only the first value decides win or lose, and GetFinishMessage uses the same test.
            var hasWin = response.values.First() > 0;
            yield return new RoundMessage(hasWin ? MessageResult.Continue : MessageResult.InBonus)
            {
                SelectionArgs = GetSelectionArgs(response.userSelection),
                SelectedValue = hasWin ? (int) Array.IndexOf(_winValues, Convert.ToInt32(response.amount)) : ++_failsCount
            };
            // On the closing pick a second message reveals win or lose for every cell from the
            // "value" entry of each zIcons dictionary.
            if (GameState == BonusState.Closed)
            {
                var values = response.zIcons.OfType<Dictionary<string, object>>();
                yield return new RoundMessage(MessageResult.BonusComplete)
                {
                    AllValues = values.Select(x => Convert.ToInt32(x["value"]) > 0 ? "win" : "lose")
                };
            }
        }

        protected override IRoundMessage GetFinishMessage(CommonResponse response)
        {
            var finishMessage = base.GetFinishMessage(response);
            finishMessage.SetValue("WinType", response.values.First() > 0 ? "win" : "lose");
            return finishMessage;
        }
    }
}
