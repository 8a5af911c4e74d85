/*
 * Runs a two-phase minigame on top of MiniGameBase. Round 0 is a three-way room choice, and later
 * rounds are picks among 15 buttons. OnUserSelection remaps the room choice and records each
 * button pick, ignoring repeats. ConvertResponceToMessage turns a server response into a
 * NextRoundMessage for the room, followed by a win, lose or finish RoundMessage.
 * CreateRestoreMessages rebuilds _fails, _selectedIndexes and _choosenRound from a saved response,
 * and the finish path uses _selectedIndexes to reveal only the buttons that were not picked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames
{
    class MiniGame7: MiniGameBase
    {
        /// <summary>
        /// Counts lose results: restore sets it to 0 or 1, each lose increments it, and the finish
        /// message compares it with 2.
        /// </summary>
        private int _fails;
        /// <summary>
        /// Buttons already picked after round 0; a repeat pick is dropped, and the finish reveal
        /// skips these buttons.
        /// </summary>
        private List<int> _selectedIndexes = new List<int>();
        /// <summary>
        /// Set only on restore; it holds the room index produced by the mapping below and stays -1
        /// until then.
        /// </summary>
        private int _choosenRound = -1;

        protected override void InitializeStartMessage(IRoundMessage initMessage, CommonResponse bonusMessage)
        {
            initMessage.Picks = 1;
            base.InitializeStartMessage(initMessage, bonusMessage);
        }

        protected override INextRoundMessage CreateRestoreMessages(CommonResponse resp)
        {
            int loseInd = -1;
            // A 0 in values marks the losing pick, and its icon sits one slot later in icons
            // because values[i] pairs with icons[i+1]. For example, values {5,0} and icons {x,3,7}
            // give IndexOf(0)=1, so loseInd=icons[2]=7.
            if (resp.values.ToList().IndexOf(0) != -1)
            {
                loseInd = resp.icons[resp.values.ToList().IndexOf(0) + 1];
            }
            _fails = loseInd > -1 ? 1 : 0;

            // Wins are the non-negative icons other than the lose icon; each win amount is values
            // at the icon's position minus one, the same offset as above.
            var winIndexes = resp.icons.Where(x => x != loseInd && x >= 0).ToList();
            var icons = resp.icons.ToList();
            var winAmounts = winIndexes.Select(x => resp.values[icons.IndexOf(x) - 1]).ToList();
            var events = Enumerable.Range(0, winIndexes.Count).Select(_ => "win").ToList();
            if (loseInd != -1)
            {
                winIndexes.Add(loseInd);
                winAmounts.Add(0);
                events.Add("lose");
            }

            var msg = new RoundMessage { Result = MessageResult.RestoreGame, Picks = 15 };
            // Every icon after the first counts as already picked, so those buttons are ignored if
            // clicked again.
            _selectedIndexes = Enumerable.Range(1, resp.icons.Length - 1).Select(ind => resp.icons[ind]).ToList();
            msg.SetValue("IND", winIndexes);
            msg.SetValue("FAILS", _fails > 0 ? "fails" + _fails : "default");
            msg.SetValue("TOTALWIN", resp.amount);
            msg.SetValue("WINAMOUNT", winAmounts);
            msg.SetValue("EVENT", events);
            RestoreMessages.Add(msg);

            object r;
            // NUMBER_OF_ROOM maps 1 to 0, 0 to 1 and anything else to 2, the same mapping
            // OnUserSelection applies. If the key is missing, r stays null and Convert.ToInt32
            // returns 0, which gives room 1.
            resp.additionalValues.TryGetValue("NUMBER_OF_ROOM", out r);
            _choosenRound = Convert.ToInt32(r);

            if (_choosenRound == 1)
            {
                _choosenRound = 0;
            }
            else
            {
                if (_choosenRound == 0) _choosenRound = 1;
                else
                {
                    _choosenRound = 2;
                }
            }

            // Pick rounds are numbered room+1, so the restored game resumes in round 1, 2 or 3
            // with input enabled.
            var next = _choosenRound + 1;
            return new NextRoundMessage(next, new RoundMessage { Result = MessageResult.EnableInput });
        }

        protected override IEnumerable<IMessageCore> ConvertResponceToMessage(CommonResponse response, int localSelection)
        {
            // In round 0 the pick chooses the round to jump to: 0 goes to round 2, 1 goes to round
            // 1, and n goes to round n+1. This message is yielded before the pick's own result.
            if (MiniGameEngine.CurrentRoundIndex == 0)
            {
                var roomValue = -1;
                if (localSelection == 0)
                {
                    roomValue = 2;
                }
                else
                {
                    if (localSelection == 1) roomValue = 1;
                    else
                    {
                        roomValue = localSelection + 1;
                    }
                }

                yield return new NextRoundMessage(roomValue, new RoundMessage { Result = MessageResult.EnableInput, Picks = 15 });
            }

            // While the bonus is open, one result message follows the pick; once it is closed, the
            // result is marked as a finish instead.
            if (GameState != BonusState.Closed)
            {
                yield return GetValidMessage(response, localSelection);
                yield break;
            }

            yield return GetValidMessage(response, localSelection, true);
        }

        protected override IRoundMessage GetFinishMessage(CommonResponse response)
        {
            var msg = base.GetFinishMessage(response);
            // Exactly two fails produce the lose event; any other count produces the win event.
            msg.SetValue("EVENTID", _fails == 2 ? "lose" : "win");
            msg.Picks = 1;
            return msg;
        }

        private IMessageCore GetValidMessage(CommonResponse response, int localSelection, bool isFinish = false)
        {
            var msg = new RoundMessage { SelectedValue = localSelection, SelectionArgs = GetSelectionArgs(localSelection) };
            int winValue;
            // icons[0] is the win value, and a value above zero is a win. When the bonus is
            // closed, isFinish forces Finish; otherwise the picked icon decides, and an icon of 0
            // means a lose.
            msg.Result = (winValue = response.icons[0]) > 0 ? MessageResult.Win : MessageResult.Lose;
            if (GameState == BonusState.Closed && isFinish == true)
                msg.Result = MessageResult.Finish;
            if (GameState == BonusState.Closed && !isFinish)
                msg.Result = response.icons[localSelection] == 0 ? MessageResult.Lose : MessageResult.Win;

            switch (msg.Result)
            {
                case MessageResult.Win:
                    SetWinProperties(msg, response, winValue);
                    break;

                case MessageResult.Lose:
                    SetLoseProperties(msg);
                    break;

                case MessageResult.Finish:
                    SetFinishAnimationProperties(msg, response);
                    break;
                
                default:
                    throw new InvalidOperationException();
            }

            return msg;
        }

        private void SetFinishAnimationProperties(RoundMessage msg, CommonResponse resp)
        {
            // Only unpicked buttons are revealed: those with a positive icon become wins with the
            // icon as their value, and those with 0 become loses, while negative icons appear in
            // neither list. icons needs at least 15 entries.
            var notPrsdBtns = Enumerable.Range(0, 15).Where(ind => !_selectedIndexes.Contains(ind)).ToArray();
            var winIndexes = Enumerable.Range(0, 15).Where(ind => resp.icons[ind] > 0 && notPrsdBtns.Contains(ind)).ToArray();
            var winValues = winIndexes.Select(ind => resp.icons[ind]).ToArray();
            var loseIndexes = Enumerable.Range(0, 15).Where(ind => resp.icons[ind] == 0 && notPrsdBtns.Contains(ind)).ToArray();
            // Clone gives SCOREIND a separate array from WININD, so changing one array does not
            // change the other.
            msg.SetValue("SCOREIND", winIndexes.Clone());
            msg.SetValue("WININD", winIndexes);
            msg.SetValue("WINVALUES", winValues);
            msg.SetValue("LOSEIND", loseIndexes);
            // TOTALWIN is the ratio of totalWin to totalbet, not the raw amount used by the win
            // messages.
            msg.SetValue("TOTALWIN", resp.totalWin/resp.totalbet);
        }

        private void SetLoseProperties(IRoundMessage msg)
        {
            // The pre-increment means the first lose sends 1 and the second sends 2.
            msg.SetValue("FAILS", ++_fails);
            msg.SetValue("INDEX", msg.SelectedValue);
        }

        private void SetWinProperties(IRoundMessage msg, CommonResponse response, int winValue)
        {
            msg.SetValue("WINAMOUNT", winValue);
            msg.SetValue("INDEX", msg.SelectedValue);
            msg.SetValue("TOTALWIN", response.amount);
        }

        protected override void OnUserSelection(object sender, SelectionEventArgs e)
        {
            // In round 0 the server value is remapped (1 to 0, 0 to 1, anything else to 2) into
            // the second argument while the first stays unchanged; this pick is not recorded.
            if (MiniGameEngine.CurrentRoundIndex == 0)
            {
                int r = -1;
                if (e.ValueToServer == 1)
                {
                    r = 0; 
                }
                else
                {
                    if (e.ValueToServer == 0) r = 1;
                    else
                    {
                        r = 2;
                    }
                }
                var selectionCustom = new SelectionEventArgs(e.ValueToServer, r);
                base.OnUserSelection(sender, selectionCustom);
                return;
            }

            // A repeat pick of the same button returns here and never reaches the base handler.
            if (_selectedIndexes.Contains(e.ValueToServer))
            {
                return;
            }
            if (MiniGameEngine.CurrentRoundIndex > 0)
            {
                _selectedIndexes.Add(e.ValueToServer);
            }
            base.OnUserSelection(sender, e);
        }
    }
}
