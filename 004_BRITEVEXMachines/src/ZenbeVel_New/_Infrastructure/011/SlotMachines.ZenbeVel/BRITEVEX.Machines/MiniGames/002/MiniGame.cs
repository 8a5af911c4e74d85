/*
 * Runs a row-by-row pick game with one pick per round, where the picked icon decides the outcome:
 * a rune value is a big win that reveals the rest of the row, a skull value loses, and any other
 * value wins. ConvertResponceToMessage turns each server response into a result message, then a
 * return-win message, then either the next round or a client close. CreateRestoreMessages rebuilds
 * the rows already played from the saved per-row icons and the chosen index in each row. It then
 * resumes at the round after the last chosen row. Element ids use a zero-based row taken from the
 * current round.
 */
using System.Collections.Generic;
using System.Linq;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames
{
    internal class MiniGame2 : MiniGameBase
    {
        /// <summary>
        /// Icon value for a rune; picking it gives the big-win result.
        /// </summary>
        private const int RuneId = -1;
        /// <summary>
        /// Icon value for a skull, which loses when picked; every value other than this and the
        /// rune counts as a win.
        /// </summary>
        private const int ScullId = 0;

        /// <summary>
        /// Element id built from the zero-based row and item index, e.g. row 1, item 3 gives
        /// "row1.item3".
        /// </summary>
        private const string ItemTemplate = "row{0}.item{1}";

        protected override void InitializeStartMessage(IRoundMessage initMessage, CommonResponse bonusMessage)
        {
            initMessage.Picks = 1;
            base.InitializeStartMessage(initMessage, bonusMessage);
        }

        protected override INextRoundMessage CreateRestoreMessages(CommonResponse bonusMessage)
        {
            var message = new RoundMessage { Result = MessageResult.ShowInitialState };

            // Without saved choices no row is restored, play starts at round 1 and nothing is
            // added to RestoreMessages.
            if (bonusMessage.userChoices == null)
                return new NextRoundMessage(1, new RoundMessage());

            var ids = new List<string>();
            var states = new List<string>();

            // Only rows that have a saved choice are rebuilt; ids and states are appended in the
            // same row-major order so they match index by index.
            for (var rowIndex = 0; rowIndex < bonusMessage.userChoices.Length; rowIndex++)
            {
                for (var buttonIndex = 0; buttonIndex < bonusMessage.savedDataByLevels[rowIndex].Length; buttonIndex++)
                {
                    ids.Add(string.Format(ItemTemplate, rowIndex, buttonIndex));
                    // If the row's chosen item was a rune, the whole row shows as revealed, with
                    // skulls dimmed and every other item selected. Otherwise only the chosen item
                    // is selected, e.g. choice 2 in row [5,0,7] gives dim, dim_lose, win.
                    if (bonusMessage.savedDataByLevels[rowIndex][bonusMessage.userChoices[rowIndex]] == RuneId)
                    {
                        states.Add(bonusMessage.savedDataByLevels[rowIndex][buttonIndex] == ScullId
                            ? GetDimmedStateName(bonusMessage.savedDataByLevels[rowIndex][buttonIndex])
                            : GetSelectedStateName(bonusMessage.savedDataByLevels[rowIndex][buttonIndex]));
                    }
                    else
                    {
                        states.Add(buttonIndex == bonusMessage.userChoices[rowIndex]
                            ? GetSelectedStateName(bonusMessage.savedDataByLevels[rowIndex][buttonIndex])
                            : GetDimmedStateName(bonusMessage.savedDataByLevels[rowIndex][buttonIndex]));
                    }
                }
            }

            // AllValues takes every icon of every saved row, flattened in row order, not only the
            // rows that were rebuilt.
            var allItems = bonusMessage.savedDataByLevels.SelectMany(x=>x).ToList();

            message.SetValue("ElementIds", ids);
            message.AllValues = allItems.Cast<object>();
            message.States = states;
            message.TotalWin = (int)bonusMessage.amount;
            
            RestoreMessages.Add(message);    

            // Resumes after the last chosen row, so two saved choices resume at round 3.
            return GetNextRoundMessage(bonusMessage, bonusMessage.userChoices.Length + 1);
        }

        protected override IEnumerable<IMessageCore> ConvertResponceToMessage(CommonResponse response, int localSelection)
        {
            // The sequence is lazy, so GameState is read only when the consumer reaches the third
            // message.
            yield return GetRoundResultMessage(response, localSelection);
            yield return GetFinishRoundMessage();
            if (GameState != BonusState.Closed) yield return GetNextRoundMessage(response, MiniGameEngine.CurrentRoundIndex + 1);
            else yield return new RoundMessage(MessageResult.CloseClient);
        }

        private RoundMessage GetRoundResultMessage(CommonResponse response, int localSelection)
        {
            // In case we have "rune" in selected item, this mean we have instant win
            RoundMessage result;
            // localSelection indexes response.icons and must lie within its length.
            switch (response.icons[localSelection])
            {
                case RuneId:
                    result = CreateBigWinMessage(response, localSelection);
                    break;
                // In case we have "skulls" in selected item, this mean we have instant lose
                case ScullId:
                    result = CreateLoseMessage(response, localSelection);
                    break;
                default: // We have win
                    result = CreateWinMessage(response, localSelection);
                    break;
            }

            return result;
        }

        private RoundMessage GetFinishRoundMessage()
        {
            return new RoundMessage { Result = MessageResult.ReturnWin };
        }

        private NextRoundMessage GetNextRoundMessage(CommonResponse response, int roundIndex)
        {
            // Each next round again allows one pick and carries the running total from
            // response.amount, cast to int.
            var nextRoundResult = new RoundMessage
            {
                Picks = 1,
                Result = MessageResult.BonusGame,
                TotalWin = (int)response.amount
            };

            return new NextRoundMessage(roundIndex, nextRoundResult);
        }

        protected override IRoundMessage GetFinishMessage(CommonResponse response)
        {
            var roundMessage = base.GetFinishMessage(response);

            // bonusFinishType above 1 reports a win, so 2 gives "win" while 1 or 0 give "lose".
            roundMessage.SetValue("State", response.bonusFinishType > 1 ? "win" : "lose");

            return roundMessage;
        }

        private RoundMessage CreateWinMessage(CommonResponse response, int localSelection)
        {
            return CreateCommonMessage(response, localSelection, MessageResult.ReturnBonusWin);
        }

        private RoundMessage CreateLoseMessage(CommonResponse response, int localSelection)
        {
            return CreateCommonMessage(response, localSelection, MessageResult.ReturnBonusLose);
        }

        private RoundMessage CreateCommonMessage(CommonResponse response, int localSelection, MessageResult result)
        {
            // Win and lose results show every icon of the row dimmed; the picked element is
            // identified only through SelectionArgs.
            var roundResult = new RoundMessage
            {
                Result = result,
                SelectionArgs = GetSelectionArgs(localSelection),
                AllValues = response.icons.Cast<object>(),
                States = response.icons.Select(GetDimmedStateName).ToList(),
                TotalWin = (int)response.amount
            };

            return roundResult;
        }

        private RoundMessage CreateBigWinMessage(CommonResponse response, int localSelection)
        {
            // A rune pick sorts every other element of the row into win or lose ids so the client
            // can reveal them; the picked element and other runes go into neither list.
            var roundResult = new RoundMessage
            {
                Picks = 1,
                Result = MessageResult.ReturnBigWin,
                SelectionArgs = GetSelectionArgs(localSelection),
                AllValues = response.icons.Cast<object>()
            };

            var winElementIndeces = new List<int>();
            var loseElementIndeces = new List<int>();
            for (var iconIndex = 0; iconIndex < response.icons.Length; iconIndex++)
            {
                if (iconIndex == localSelection) continue;

                switch (response.icons[iconIndex])
                {
                    case RuneId:
                        break;
                    case ScullId:
                        loseElementIndeces.Add(iconIndex);
                        break;
                    default:
                        winElementIndeces.Add(iconIndex);
                        break;
                }
            }

            roundResult.SetValue("WinIds", ConvertToElementIds(winElementIndeces));
            roundResult.SetValue("LoseIds", ConvertToElementIds(loseElementIndeces));
            roundResult.TotalWin = (int)response.amount;

            return roundResult;
        }

        private string[] ConvertToElementIds(IEnumerable<int> items)
        {
            // The row comes from the one-based current round, so in round 3 item 4 becomes
            // "row2.item4".
            return items.Select(p => string.Format( ItemTemplate, MiniGameEngine.CurrentRoundIndex - 1, p)).ToArray();
        }

        /// <summary>
        /// Rune gives win_big, skull gives lose and any other value gives win; GetDimmedStateName
        /// maps the same cases to dim_big, dim_lose and dim.
        /// </summary>
        private string GetSelectedStateName(int value)
        {
            var result = "empty";
            switch (value)
            {
                case RuneId:
                    result = "win_big";
                    break;
                case ScullId:
                    result = "lose";
                    break;
                default:
                    result = "win";
                    break;
            }
            return result;
        }

        private string GetDimmedStateName(int value)
        {
            var result = "empty";
            switch (value)
            {
                case RuneId:
                    result = "dim_big";
                    break;
                case ScullId:
                    result = "dim_lose";
                    break;
                default:
                    result = "dim";
                    break;
            }
            return result;
        }
    }
}
