/*
 * Drives a pick-one-per-row bonus game in which each round's picked icon decides the outcome: -1
 * is a big win, 0 is a loss and any other value is a plain win. The engine calls ValidateResponse
 * on each server response and then ConvertResponceToMessage, which sends a result message and,
 * unless the game closed, a prompt for the next round. CreateRestoreMessages rebuilds the rows
 * already played from the saved per-row data and the user's past choices. Elements are addressed
 * as "row{r}.btn{c}" with zero-based rows, while MiniGameEngine.CurrentRoundIndex counts rounds
 * from 1.
 */
using System.Collections.Generic;
using System.Linq;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames
{
    public class MiniGame3 : MiniGameBase
    {
        private const int LastRoundIndex = 5;

        private const int PumpkinId = -1;

        private const int MoleId = 0;

        protected override void InitializeStartMessage(IRoundMessage initMessage, CommonResponse bonusMessage)
        {
            // Set before the base call, so any Picks value the base assigns to initMessage
            // replaces this one.
            initMessage.Picks = 1;

            base.InitializeStartMessage(initMessage, bonusMessage);
        }

        protected override INextRoundMessage CreateRestoreMessages(CommonResponse bonusMessage)
        {
            RoundMessage startMessages = new RoundMessage
                                             {
                                                 Result = MessageResult.GameRestoring
                                             };
            // With no saved choices there is nothing to replay, so play resumes at round 1 and no
            // restore message is queued.
            if (bonusMessage.userChoices == null)
            {
                return new NextRoundMessage(1, new RoundMessage());
            }

            var elementStates = new List<string>();
            var elementIds = new List<string>();

            // Each row already played is rebuilt. Row i uses savedDataByLevels[i] as its icons and
            // userChoices[i] as the picked column.
            for (int i = 0; i < bonusMessage.userChoices.Length; i++)
            {
                for (int j = 0; j < bonusMessage.savedDataByLevels[i].Length; j++)
                {
                    elementIds.Add(string.Format("row{0}.btn{1}", i, j));
                    // If the pick in this row was a pumpkin, the whole row is revealed: moles are
                    // dimmed and every other cell, the pumpkin included, is shown as selected. For
                    // example, row [4,-1,0] with choice 1 gives "win","win_big","dimmed_mole".
                    if (bonusMessage.savedDataByLevels[i][bonusMessage.userChoices[i]] == PumpkinId)
                    {
                        elementStates.Add(
                            bonusMessage.savedDataByLevels[i][j] == MoleId
                                ? GetDimmedStateName(bonusMessage.savedDataByLevels[i][j])
                                : GetSelectedStateName(bonusMessage.savedDataByLevels[i][j]));
                    }
                    else
                    {
                        // For any other pick, only the chosen cell is shown as selected. For
                        // example, row [4,-1,0] with choice 0 gives
                        // "win","dimmed_pumpkin","dimmed_mole".
                        elementStates.Add(j == bonusMessage.userChoices[i]
                                              ? GetSelectedStateName(bonusMessage.savedDataByLevels[i][j])
                                              : GetDimmedStateName(bonusMessage.savedDataByLevels[i][j]));
                    }
                }
            }

            // Flattens every saved row in row-major order, the same order in which ElementIds and
            // ElementStates were filled.
            var values =
                bonusMessage.savedDataByLevels.SelectMany(x => x)
                .ToList();

            startMessages.SetValue("ElementIds", elementIds);
            startMessages.SetValue("ElementValues", values);
            startMessages.SetValue("ElementStates", elementStates);
            startMessages.TotalWin = (int)bonusMessage.amount;

            RestoreMessages.Add(startMessages);

            // Play resumes at the round after the last recorded choice: two choices give round 3.
            return GetNextRoundMessage(bonusMessage, bonusMessage.userChoices.Length + 1);
        }

        /// <summary>
        /// This is an iterator, so GameState is read only when the caller asks for a second
        /// message, after the result message has been produced.
        /// </summary>
        protected override IEnumerable<IMessageCore> ConvertResponceToMessage(CommonResponse response, int localSelection)
        {
            yield return GetRoundResultMessage(response, localSelection);

            if (GameState != BonusState.Closed)
            {
                yield return GetNextRoundMessage(response, MiniGameEngine.CurrentRoundIndex + 1);
            }
        }

        protected override bool ValidateResponse(CommonResponse response, int localSelection, out string errorMessage)
        {
            // Round numbering starts at 1, so a mole drawn on the very first pick is rejected as
            // an invalid response.
            if (MiniGameEngine.CurrentRoundIndex == 1 && response.icons[localSelection] == MoleId)
            {
                errorMessage= "Mole was received in first round";
                return false;
            }

            errorMessage= null;
            return true;
        }

        private RoundMessage GetRoundResultMessage(CommonResponse response, int localSelection)
        {
            RoundMessage resultMessage;
            // The icon at the player's selection chooses the message type.
            switch (response.icons[localSelection])
            {
                case PumpkinId:
                    resultMessage = CreateBigWinMessage(response, localSelection);
                    break;
                case MoleId:
                    resultMessage = CreateLoseMessage(response, localSelection);
                    break;
                default:
                    resultMessage = CreateWinMessage(response, localSelection);
                    break;
            }

            return resultMessage;
        }

        private NextRoundMessage GetNextRoundMessage(CommonResponse response, int roundIndex)
        {
            var message = new RoundMessage
                              {
                                 Picks = 1,
                                 Result = MessageResult.NextBonusRound,
                                 TotalWin = (int)response.amount
                              };

            return new NextRoundMessage(roundIndex, message);
        }

        protected override IRoundMessage GetFinishMessage(CommonResponse response)
        {
            var roundMessage = base.GetFinishMessage(response);
            // A bonusFinishType of 2 or more is reported as "win"; 0 or 1 is reported as "lose".
            roundMessage.SetValue("State", response.bonusFinishType > 1 ? "win" : "lose");
            return roundMessage;
        }

        private RoundMessage CreateWinMessage(CommonResponse response, int localSelection)
        {
            return CreateCommonMessage(response, localSelection, MessageResult.RoundWin);
        }

        private RoundMessage CreateLoseMessage(CommonResponse response, int localSelection)
        {
            var roundMessage = CreateCommonMessage(response, localSelection, MessageResult.RoundLose);
            // Unlike ConvertToElementIds, this uses the one-based round number unchanged, for both
            // MolePosition and Row.
            roundMessage.SetValue("MolePosition", string.Format("mole_{0}_{1}", MiniGameEngine.CurrentRoundIndex, localSelection));
            roundMessage.SetValue("Row", MiniGameEngine.CurrentRoundIndex);
            return roundMessage;
        }

        private RoundMessage CreateCommonMessage(CommonResponse response, int localSelection, MessageResult result)
        {
            var roundMessage = new RoundMessage
                                   {
                                       Result = result,
                                       SelectionArgs = GetSelectionArgs(localSelection)
                                   };

            roundMessage.SetValue("ValuesArray", response.icons);

            // The selected index is skipped, so the list has one entry fewer than icons and
            // entries after the pick shift left. For example, icons [5,0,-1] with selection 1 give
            // "dimmed","dimmed_pumpkin".
            var states = response.icons.Where((t, i) => i != localSelection)
                .Select(GetDimmedStateName)
                .ToList();

            roundMessage.SetValue("States", states);
            roundMessage.TotalWin = (int)response.amount;
            return roundMessage;
        }

        private RoundMessage CreateBigWinMessage(CommonResponse response, int localSelection)
        {
            var roundMessage = new RoundMessage
            {
                Picks = 1,
                Result = MessageResult.BigWin,
                SelectionArgs = GetSelectionArgs(localSelection)
            };

            // A big win reveals the rest of the row, split into winning and losing cells by
            // element id.
            roundMessage.SetValue("ValuesArray", response.icons);

            var winTypes = new List<int>();
            var loseTypes = new List<int>();

            for (int i = 0; i < response.icons.Length; i++)
            {
                if (i == localSelection)
                {
                    continue;
                }

                switch (response.icons[i])
                {
                    // Other pumpkins in the row go into neither list.
                    case PumpkinId:
                        continue; ;
                    case MoleId:
                        loseTypes.Add(i);
                        break;
                    default:
                        winTypes.Add(i);
                        break;
                }
            }

            // For example, in round 2 with icons [3,-1,0,7] and selection 1, WinIds are row1.btn0
            // and row1.btn3 and LoseIds is row1.btn2.
            roundMessage.SetValue("WinIds", ConvertToElementIds(winTypes));
            roundMessage.SetValue("LoseIds", ConvertToElementIds(loseTypes));
            roundMessage.TotalWin = (int)response.amount;
            return roundMessage;
        }

        private string[] ConvertToElementIds(IEnumerable<int> items)
        {
            // CurrentRoundIndex - 1 converts the one-based round into the zero-based row used by
            // restore ids.
            return items.Select(p => string.Format("row{0}.btn{1}", MiniGameEngine.CurrentRoundIndex - 1, p)).ToArray();
        }

        private string GetSelectedStateName(int value)
        {
            switch (value)
            {
                    
                case PumpkinId:
                    return "win_big";
                case MoleId:
                    return "lose";
                default:
                    return "win";
            }
        }

        private string GetDimmedStateName(int value)
        {
            switch (value)
            {
                case PumpkinId:
                    return "dimmed_pumpkin";
                case MoleId:
                    return "dimmed_mole";
                default:
                    return "dimmed";
            }
        }
    }
}
