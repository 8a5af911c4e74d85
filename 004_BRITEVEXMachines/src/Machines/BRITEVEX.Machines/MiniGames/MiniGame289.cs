/*
 * Runs a nine-button pick game in which the item level rises by one for each pick whose value is
 * not positive. InitializeStartMessage rebuilds the shared state from the server response: picks
 * left, pressed buttons and item level. A restore reuses that state as round 1. In round 1, each
 * server reply to a pick becomes a start message that spends a pick, then either a win message or
 * a big-win message that raises the level and gives the pick back. Once the game is closed, a
 * finish message also reveals the unpicked buttons. OnUserSelection drops repeat picks before any
 * request is sent.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using Evtero.Ext;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames
{
    internal class MiniGame289 : MiniGameBase
    {
        /// <summary>
        /// Counts the non-positive item values seen so far; it supplies the level number in the
        /// state names and rises by one per big win.
        /// </summary>
        private int _itemLvl;

        private int _picksLeft;

        private List<int> _pressedButtons;

        protected override void InitializeStartMessage(IRoundMessage initMessage, CommonResponse bonusMessage)
        {
            // For example, a max level of 10 and a level of 3 leave 7 picks.
            _picksLeft = bonusMessage.bonusMaxLevel - bonusMessage.bonusLevel;
            _pressedButtons = bonusMessage.userChoices != null ? bonusMessage.userChoices.ToList() : new List<int>();
            var itemState = new List<string>();
            if (bonusMessage.values != null)
            {
                foreach (var v in bonusMessage.values)
                {
                    // Positive values are ordinary wins drawn at the level reached so far; any
                    // other value is a big win that lifts the level for later items. For values
                    // {5, 0, 3} the states are level_0_win_static, big_win_static and
                    // level_1_win_static, and the level ends at 1.
                    if (v > 0)
                    {
                        itemState.Add(string.Format("level_{0}_win_static", _itemLvl));
                    }
                    else
                    {
                        itemState.Add("big_win_static");
                        _itemLvl++;
                    }
                }
            }
            initMessage.TotalWin = (int)bonusMessage.amount;
            initMessage.SetValue("PICKSLEFT", _picksLeft);
            initMessage.SetValue("SELECTED", _pressedButtons);
            var unselectedItems = new List<string>();
            // Buttons are indexed 0 to 8, and every index not yet pressed is sent as an
            // invariant-culture string.
            for (var i = 0; i < 9; i++)
            {
                if (!_pressedButtons.Contains(i))
                {
                    unselectedItems.Add(i.ToString(CultureInfo.InvariantCulture));
                }
            }
            initMessage.SetValue("UNSELECTED", unselectedItems);
            initMessage.SetValue("ITEMVALUES", bonusMessage.values != null ? bonusMessage.values.ToList() : new List<int>());
            initMessage.SetValue("ITEMSTATES", itemState);
            initMessage.SetValue("ITEMLVL", _itemLvl);
            base.InitializeStartMessage(initMessage, bonusMessage);
            // This is set after the base call, so 10 is the value left on the message whatever the
            // base assigns.
            initMessage.Picks = 10;
        }

        protected override INextRoundMessage CreateRestoreMessages(CommonResponse bonusMessage)
        {
            var roundMessage = new RoundMessage();
            InitializeStartMessage(roundMessage, bonusMessage);
            // Round index 1 is the only round that ConvertResponceToMessage acts on.
            return new NextRoundMessage(1, roundMessage);
        }

        protected override IEnumerable<IMessageCore> ConvertResponceToMessage(CommonResponse bonusMessage, int localSelection)
        {
            var selection = bonusMessage.userSelection;
            // Because this is an iterator, none of this runs until the caller enumerates the
            // result, including adding the pick to _pressedButtons. InitializeStartMessage sets
            // _pressedButtons, so it must have run first.
            if (MiniGameEngine.CurrentRoundIndex == 1)
            {
                _pressedButtons.Add(selection);
                yield return CreateStartMessage(selection);
                // A positive levelAmount is an ordinary win; zero or less is a big win.
                yield return bonusMessage.levelAmount > 0 ? CreateWinMessage(bonusMessage, selection) : CreateBigWinMessage(selection);
                if (GameState == BonusState.Closed)
                {
                    yield return CreateFinishMessage(bonusMessage);
                }
            }

        }

        private IMessageCore CreateFinishMessage(CommonResponse bonusMessage)
        {
            var roundMessage = new RoundMessage(MessageResult.RestoreEnd);
            var winState = string.Format("level_{0}_win_dimmed", _itemLvl);
            var loseState = string.Format("level_{0}_big_win_dimmed", _itemLvl);
            // values must be non-null and hold an entry for each index from 0 to 8, because each
            // unpressed index reads its own entry.
            var icons = bonusMessage.values.ToList();
            var unselectedItems = new List<string>();
            var unselectedItemsVales = new List<int>();
            var unselectedStates = new List<string>();
            for (var i = 0; i < 9; i++)
            {
                if (!_pressedButtons.Contains(i))
                {
                    unselectedItems.Add(i.ToString(CultureInfo.InvariantCulture));
                    unselectedItemsVales.Add(icons[i]);
                    // States use the final item level; for example, at level 2 a positive value
                    // shows level_2_win_dimmed.
                    unselectedStates.Add(icons[i] > 0 ? winState : loseState);
                }
            }

            roundMessage.SetValue("UNSELECTED", unselectedItems);
            roundMessage.SetValue("ITEMVALUES", unselectedItemsVales);
            roundMessage.SetValue("ITEMSTATES", unselectedStates);
            return roundMessage;

        }

        private IMessageCore CreateStartMessage(int selection)
        {
            var roundMessage = new RoundMessage(MessageResult.BonusStart) { SelectionArgs = GetSelectionArgs(selection) };
            // The prefix decrement means the message shows the count after this pick, so 3 becomes
            // 2.
            roundMessage.SetValue("PICKSLEFT", --_picksLeft);
            return roundMessage;
        }

        private IMessageCore CreateWinMessage(CommonResponse bonusMessage, int selection)
        {
            var roundMessage = new RoundMessage(MessageResult.Win)
            {
                SelectionArgs = GetSelectionArgs(selection),
                TotalWin = (int)bonusMessage.amount
            };
            roundMessage.SetValue("ITEMLVL", _itemLvl);
            roundMessage.SetValue("POINTSWON", bonusMessage.levelAmount);
            return roundMessage;
        }

        private IMessageCore CreateBigWinMessage(int selection)
        {
            var roundMessage = new RoundMessage(MessageResult.BigWin)
            {
                SelectionArgs = GetSelectionArgs(selection)
            };
            roundMessage.SetValue("OLDITEMLVL", _itemLvl);
            _itemLvl++;
            roundMessage.SetValue("NEWITEMLVL", _itemLvl);
            // This gives back the pick spent in CreateStartMessage, so a big win leaves the count
            // where it was before the pick, for example 2 back to 3.
            roundMessage.SetValue("PICKSLEFT", ++_picksLeft);
            return roundMessage;
        }

        protected override string GetFormula(CommonResponse response)
        {
            // The result reads as amount X total bet = total win, and only the bet and total win
            // keep their fractional part.
            return string.Format("{0} X {1} = {2}",
                response.amount.ToCommaSeparatedString(),
                response.totalbet.ToCommaSeparatedStringWithFractional(),
                response.totalWin.ToCommaSeparatedStringWithFractional());
        }

        protected override void OnUserSelection(object sender, SelectionEventArgs e)
        {
            // A button already pressed in round 1 is ignored. The index is added to
            // _pressedButtons only when the server reply is converted.
            if (MiniGameEngine.CurrentRoundIndex == 1 && _pressedButtons.Contains(e.Index))
            {
                return;
            }
            var selection = Queue.Proceed(e);

            // When Queue.Proceed returns null, the selection is not sent.
            if (selection == null)
            {
                return;
            }

            LastSelection = selection;
            SendSelectionRequest(e.ValueToServer, null);
        }
    }
}
