/*
 * Runs a two-round bonus: in round 1 one pick's server value becomes the number of picks, and
 * round 2 is a sixteen-shell board where each pick either scores points or takes its
 * remaining-picks count from the server. _picks and _pressedButtons are shared by the message
 * builders and OnUserSelection, which refuses repeat presses and presses with no picks left. A
 * restore sets _isRestore before InitializeStartMessage so the board is rebuilt from server data
 * and play resumes at round 2.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.MiniGames.Infra;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using BRITEVEX.Shared.API.Model.GameNRE;


namespace BRITEVEX.Machines.MiniGames
{
    class MiniGame297 : MiniGameBase
    {
        #region override methods
        /// <summary>
        /// The restore branch rebuilds the board; otherwise the first round allows a single pick.
        /// </summary>
        protected override void InitializeStartMessage(IRoundMessage initMessage, CommonResponse bonusMessage)
        {
            if (_isRestore)
            {
                initMessage.Picks = 16;
                // Picks left are the level gap, e.g. bonusMaxLevel 10 and bonusLevel 4 leave 6.
                _picks = bonusMessage.bonusMaxLevel - bonusMessage.bonusLevel;
                if (bonusMessage.icons != null)
                {
                    _pressedButtons = bonusMessage.icons.ToList();
                }

                var unpressedShells = new List<int>();
                for (int i = 0; i < 16; i++)
                {
                    if (!_pressedButtons.Contains(i))
                    {
                        unpressedShells.Add(i);
                    }
                }
                initMessage.SetValue("UNPRESSED", unpressedShells);
                // Every unpressed shell shows "up" once any shell is pressed, and "blink" on an
                // untouched board.
                initMessage.SetValue("INITSTATES", unpressedShells.Select(i => _pressedButtons.Count > 0 ? "up" : "blink"));


                initMessage.SetValue("PICKSLEFT", _picks);
                initMessage.SetValue("PRESSED", _pressedButtons);
                initMessage.SetValue("STATES", _pressedButtons.Select(i=>i > 0 ? "win_score" : "win_picks"));


                if (bonusMessage.values != null)
                {
                    initMessage.AllValues = bonusMessage.values.OfType<object>();
                    // Positive values map to win_score, zero or negative to win_picks, e.g. [0,
                    // 250] gives win_picks, win_score.
                    initMessage.SetValue("STATES", bonusMessage.values.Select(v=>v > 0 ? "win_score" : "win_picks"));
                }
                else
                {
                    initMessage.SetValue("STATES", new object());
                }

                // The cast drops any fraction of the amount.
                initMessage.TotalWin = (int)bonusMessage.amount;
            }
            else
            {
                _picks = 1;
                initMessage.Picks = _picks;
            }

            base.InitializeStartMessage(initMessage, bonusMessage);
        }

        protected override INextRoundMessage CreateRestoreMessages(CommonResponse bonusMessage)
        {
            // Must be set before InitializeStartMessage so its restore branch runs; 2 is the
            // shell-board round.
            _isRestore = true;
            var restoreMessage = new RoundMessage();
            InitializeStartMessage(restoreMessage, bonusMessage);
            return new NextRoundMessage(2, restoreMessage);
        }

        protected override IEnumerable<IMessageCore> ConvertResponceToMessage(CommonResponse response, int localSelection)
        {
            if (MiniGameEngine.CurrentRoundIndex == 1)
            {
                // The chosen icon's value sets how many shell picks follow.
                _picks = response.icons[response.userSelection];
                yield return new RoundMessage
                {
                    Result = MessageResult.Select,
                    SelectionArgs = GetSelectionArgs(localSelection),
                    AllValues = response.icons.OfType<object>(),
                    Picks = _picks
                };

                // Builds the board the same way a restore does, so the game moves straight to
                // round 2.
                var restoreMessage = new RoundMessage(MessageResult.RestoreStartBonus) {Picks = 16};
                var unpressedShells = new List<int>();
                for (int i = 0; i < 16; i++)
                {
                    if (!_pressedButtons.Contains(i))
                    {
                        unpressedShells.Add(i);
                    }
                }
                restoreMessage.SetValue("UNPRESSED", unpressedShells);
                restoreMessage.SetValue("INITSTATES", unpressedShells.Select(i => _pressedButtons.Count > 0 ? "up" : "blink"));
                restoreMessage.SetValue("PICKSLEFT", _picks);
                restoreMessage.SetValue("PRESSED", _pressedButtons);
                restoreMessage.SetValue("STATES", _pressedButtons.Select(i => i > 0 ? "win_score" : "win_picks"));
                restoreMessage.TotalWin = (int)response.amount;

                yield return new NextRoundMessage(2, restoreMessage);
                yield break;
            }

            if (MiniGameEngine.CurrentRoundIndex == 2)
            {
                // One pick is spent before PICKSLEFT is sent, so StartNewRound already excludes
                // the current pick.
                _picks--;
                yield return CreateStartMessage();

                // A positive levelAmount is a point win; otherwise BigWin replaces the picks count
                // with the server's.
                if (response.levelAmount > 0)
                {
                    yield return CreateWinMessage(response, localSelection);
                }
                else
                {
                    yield return CreateBigWinMessage(response, localSelection);
                }

                // The Finish message comes after this pick's result once the server closes the
                // bonus.
                if (GameState == BonusState.Closed)
                {
                    yield return CreateFinishMessage(response);
                }
            }
        }

        private IRoundMessage CreateStartMessage()
        {
            var msg = new RoundMessage
            {
                Result = MessageResult.StartNewRound
            };

            msg.SetValue("PICKSLEFT", _picks);

            return msg;
        }

        private IRoundMessage CreateWinMessage(CommonResponse response, int localSelection)
        {
            var msg = new RoundMessage
            {
                Result = MessageResult.Win,
                SelectionArgs = GetSelectionArgs(localSelection),
                TotalWin = (int)response.amount
            };

            msg.SetValue("WINPOINTS", response.levelAmount);

            return msg;
        }

        private IRoundMessage CreateBigWinMessage(CommonResponse response, int localSelection)
        {
            // Overwrites the locally decremented count with the server's level gap, e.g. 10 − 7
            // gives 3.
            _picks = response.bonusMaxLevel - response.bonusLevel;
            var msg = new RoundMessage
            {
                Result = MessageResult.BigWin,
                SelectionArgs = GetSelectionArgs(localSelection)
            };

            msg.SetValue("PICKSLEFT", _picks);
            return msg;
        }

        private IRoundMessage CreateFinishMessage(CommonResponse response)
        {
            var msg = new RoundMessage
            {
                Result = MessageResult.Finish,
                AllValues = response.icons.OfType<object>()
            };
            // Same sign rule as the board states, using the dimmed variants.
            msg.SetValue("STATES", response.icons.Select(i => i > 0 ? "dim_score" : "dim_picks"));
            return msg;
        }


        protected override void OnUserSelection(object sender, SelectionEventArgs e)
        {
            if (MiniGameEngine.CurrentRoundIndex == 2)
            {
                // In round 2 a shell is recorded before the base handler sends it; other rounds go
                // straight to the base handler.
                if (!_pressedButtons.Contains(e.Index) && _picks>0)
                {
                    _pressedButtons.Add(e.Index);
                }
                else
                {
                    return;
                }
            }
            base.OnUserSelection(sender, e);
        }

        #endregion

        #region support methods

        /// <summary>
        /// Selects the restore branch of InitializeStartMessage; only CreateRestoreMessages sets
        /// it.
        /// </summary>
        private bool _isRestore;
        private List<int> _pressedButtons = new List<int>();
        private int _picks;
        #endregion

    }
}
