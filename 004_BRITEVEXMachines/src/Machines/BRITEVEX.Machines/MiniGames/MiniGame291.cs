/*
 * Runs a room-choice bonus in which round 1 chooses a room by its entry in the server's icons.
 * Each room is then played as round number room index plus 2, and every pick in it is a win or a
 * fail. _failsCount is shared between restore and live play, so the fail count sent on each losing
 * pick continues from what restore counted. On restore, CreateRestoreMessages rebuilds the room
 * from additional values, shows earlier picks dimmed and queues one ControlWrong message per
 * earlier fail. When the game closes, a finish message reveals all values with win or lose states.
 */
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using Evtero.Ext;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRITEVEX.Machines.MiniGames
{
    public class MiniGame291 : MiniGameBase
    {
        /// <summary>
        /// Counts the losing picks in the current room.
        /// </summary>
        private int _failsCount;

        protected override INextRoundMessage CreateRestoreMessages(CommonResponse bonusMessage)
        {
            RoundMessage roundMessage = new RoundMessage()
            {
                Picks = 15
            };
            List<int> failsByRoom = bonusMessage.GetAdditionalValues("FAILS");
            int roomNumber = (int)bonusMessage.GetAdditionalValue<long>("NUMBER_OF_ROOM");
            // roomNumber indexes the FAILS list, so the list must hold an entry at that index.
            int fails = failsByRoom[roomNumber];
            this.SetFailsAndPerson(roundMessage, fails, roomNumber);
            if (bonusMessage.icons != null)
            {
                List<object> values = new List<object>(0);
                if (bonusMessage.additionalIcons != null)
                {
                    values = bonusMessage.additionalIcons.ToList();
                    int[] icons = bonusMessage.icons;
                    roundMessage.SelectionArgs = new SelectionEventArgs(icons, -1);
                }
                this.SetAllValues(roundMessage, values, true);
                // For values {50, 0, 20, 0} this counts 2 fails and TotalWin is 70. The loop below
                // then queues ControlWrong messages with FailsCount "1" and "2".
                this._failsCount = values.Count(x => Convert.ToInt32(x) == 0);
                roundMessage.TotalWin = values.Sum(x => Convert.ToInt32(x));
                if (this._failsCount > 0)
                {
                    for (int index = 1; index <= this._failsCount; ++index)
                    {
                        RoundMessage failMessage = new RoundMessage();
                        failMessage.Result = MessageResult.ControlWrong;
                        failMessage.SetValue("FailsCount", index.ToString());
                        this.RestoreMessages.Add(failMessage);
                    }
                }
            }
            // Rooms start at round 2, matching the userSelection + 2 used when a room is chosen
            // live, so room 0 is round 2.
            return new NextRoundMessage(roomNumber + 2, roundMessage);
        }

        protected override IEnumerable<IMessageCore> ConvertResponceToMessage(CommonResponse bonusMessage, int localSelection)
        {
            if (this.MiniGameEngine.CurrentRoundIndex == 1)
            {
                RoundMessage roundMessage = new RoundMessage();
                roundMessage.AllValues = bonusMessage.icons.Cast<object>();
                roundMessage.SelectionArgs = this.GetSelectionArgs(bonusMessage.userSelection);
                yield return roundMessage;
                RoundMessage roomMessage = new RoundMessage();
                roomMessage.Picks = 15;
                // The chosen room's entry in icons is taken as its fail total.
                int fails = bonusMessage.icons[bonusMessage.userSelection];
                this.SetFailsAndPerson(roomMessage, fails, bonusMessage.userSelection);
                yield return new NextRoundMessage(bonusMessage.userSelection + 2, roomMessage);
                yield break;
            }
            int winSum = (int)bonusMessage.amount;
            // Only the first entry of values is read as this pick's result: a positive value wins
            // and anything else loses.
            int itemValue = bonusMessage.values.First();
            IRoundMessage restMessage = this.GetRoundMessage(winSum, 0, itemValue, bonusMessage.userSelection);
            if (itemValue > 0)
                restMessage.Result = MessageResult.Win;
            else
            {
                restMessage.Result = MessageResult.Lose;
                // The prefix increment means that after a restore with 2 fails, the next loss
                // sends 3.
                restMessage.SetValue("FailsCount", ++this._failsCount);
            }
            yield return restMessage;
            if (this.GameState == BonusState.Closed)
            {
                RoundMessage finishMessage = new RoundMessage(MessageResult.RestoreEnd);
                // Only the dictionary entries of zIcons are kept, and each must hold a "value" key
                // or the lookup throws.
                List<object> values = bonusMessage.zIcons.OfType<Dictionary<string, object>>().Select(x => x["value"]).ToList();
                this.SetAllValues(finishMessage, values, false);
                yield return finishMessage;
            }
        }

        private void SetFailsAndPerson(IRoundMessage message, int fails, int animal)
        {
            message.SetValue("AnimalIndex", animal.ToString());
            message.SetValue("FailsAll", fails.ToString());
        }

        private void SetAllValues(IRoundMessage message, List<object> values, bool isRestore = false)
        {
            // A restore shows earlier picks dimmed, while the live finish message uses the plain
            // states.
            string winState = isRestore ? "dimmed_win" : "win";
            string loseState = isRestore ? "dimmed_lose" : "lose";
            message.AllValues = values;
            // Positive values get the win state; zero and negative values get the lose state.
            message.States = values.Select(x => Convert.ToInt32(x) > 0 ? winState : loseState);
        }

        protected override string GetFormula(CommonResponse response)
        {
            return string.Format("{0} X {1} = {2}", response.amount.ToCommaSeparatedString(), response.totalbet.ToCommaSeparatedStringWithFractional(), response.totalWin.ToCommaSeparatedStringWithFractional());
        }
    }
}
