/*
 * Runs a fifteen-pick bonus that shows a ladder of multipliers taken from the server's values
 * array and tracks the current rung in _curPick. InitializeStartMessage stores the ladder and
 * starting rung, and ConvertResponceToMessage advances the rung once per answered pick. Restoring
 * replays earlier picks from server data and then reuses InitializeStartMessage. Picked indexes
 * collect in _pressedButtons so OnUserSelection drops repeat presses. When the server reports the
 * bonus closed, the last pick is followed by a ShowAll reveal of the remaining positions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using BRITEVEX.Machines.MiniGames.Infra;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using BRITEVEX.Shared.API.Model.GameNRE;
namespace BRITEVEX.Machines.MiniGames
{
    class MiniGame293 : MiniGameBase
    {
        /// <summary>
        /// Index into _multList, seeded from bonusLevel and incremented after each pick message, so
        /// MULTNEXT reads one slot past it.
        /// </summary>
        private int _curPick;
        /// <summary>
        /// Base win of the latest pick; the reveal compares zIcon values against it times the
        /// response multiplier.
        /// </summary>
        private double _winAmount;

        #region override methods
        /// <summary>
        /// POPUPVAL is the multiplier at the starting level, e.g. values [1,2,3,…] with bonusLevel
        /// 2 gives 3.
        /// </summary>
        protected override void InitializeStartMessage(IRoundMessage initMessage, CommonResponse bonusMessage)
        {
            _multList = bonusMessage.values;
            initMessage.SetValue("POPUPVAL", bonusMessage.values[bonusMessage.bonusLevel]);
            initMessage.SetValue("TOTALWIN", bonusMessage.amount);
            _curPick = bonusMessage.bonusLevel;
            SetMultipliers(_multList, initMessage);
            base.InitializeStartMessage(initMessage, bonusMessage);
            initMessage.Picks = 15;
        }

        /// <summary>
        /// Holds fifteen zeros until InitializeStartMessage assigns the server array, whose length
        /// then bounds _curPick.
        /// </summary>
        private int[] _multList = new int[15];

        /// <summary>
        /// With bonusLevel 0 play resumes at round 0 with an empty message; any other level
        /// rebuilds the board and resumes at round 1.
        /// </summary>
        protected override INextRoundMessage CreateRestoreMessages(CommonResponse bonusMessage)
        {
            var bonusLevel = bonusMessage.bonusLevel;
            if (bonusLevel == 0)
            {
                return new NextRoundMessage(0, new RoundMessage());
            }
            return Restoring(bonusMessage);
        }

        private INextRoundMessage Restoring(CommonResponse restore_msg)
        {
            var bonus_init = new RoundMessage { Result = MessageResult.RestoreInitBonus, Picks = 15 };
            _curPick = restore_msg.bonusLevel;

            bonus_init.SetValue("MULIND", Enumerable.Range(1, 15));
            bonus_init.SetValue("MULVAL", restore_msg.values);
            bonus_init.SetValue("WINDOWS", restore_msg.userChoices);
            // Earlier wins are formatted with invariant thousands separators, e.g. 12500 becomes
            // "12,500".
            bonus_init.SetValue("WINDOWVALUES", restore_msg.icons.Select(x => x.ToString("#,##0", System.Globalization.CultureInfo.InvariantCulture)).ToArray());
            // The count of revealed wins doubles as the ladder index, so three icons give
            // values[3]; values must be longer than icons.
            bonus_init.SetValue("POPUPVAL", restore_msg.values[restore_msg.icons.Length]);
            bonus_init.SetValue("TOTALWIN", restore_msg.amount);
            bonus_init.SetValue("IND", restore_msg.icons.Length);
            RestoreMessages.Add(bonus_init);


            // Seeding from the server's choices makes OnUserSelection ignore those indexes after
            // resuming.
            _pressedButtons = restore_msg.userChoices.ToList();
            var restoreMessage = new RoundMessage
            {
                Result = MessageResult.RestoreStartBonus
            };
            // Also resets _curPick to bonusLevel and _multList to the server values.
            InitializeStartMessage(restoreMessage, restore_msg);
            return new NextRoundMessage(1, restoreMessage);
        }

        /// <summary>
        /// As an iterator, nothing here runs, including recording the selection, until the result
        /// is enumerated; only round 1 yields messages.
        /// </summary>
        protected override IEnumerable<IMessageCore> ConvertResponceToMessage(CommonResponse response, int localSelection)
        {
            if (MiniGameEngine.CurrentRoundIndex != 1)
            {
                yield break;
            }

            _pressedButtons.Add(localSelection);

            if (GameState != BonusState.Closed)
            {
                var winMessage = new RoundMessage
                {
                    Result = MessageResult.Win,
                    SelectionArgs = GetSelectionArgs(localSelection),
                    SelectedValue = localSelection
                };

                // WINAMOUNT is base win times the server multiplier, e.g. 50 × 3 = 150; MULTNEXT
                // requires _curPick + 1 inside _multList.
                _winAmount = response.icons[0];
                winMessage.SetValue("WINVAL", _winAmount)
                .SetValue("WINAMOUNT", _winAmount * response.multiplayer)
                .SetValue("TOTALWIN", response.amount)
                .SetValue("CURPICK", _curPick)
                .SetValue("MULTCURRENT", _multList[_curPick])
                .SetValue("MULTNEXT", _multList[_curPick + 1])
                .SetValue("CURPICK+1", _curPick + 1)
                .SetValue("RESULT", response.amount > 0 ? "win" : "lose")
                .SetValue("TEXTTYPE", response.amount > 0 ? "win_text" : "lose_text")
                .SetValue("MANITEMEVENT", response.amount > 0 ? "default" : "item" + localSelection)
                .SetValue("POPUPEND", string.Format("text{0}Placeholder", localSelection));
                _curPick++;
                yield return winMessage;
            }
            else
            {
                // The closing pick still carries MessageResult.Win but is labelled lose for
                // display.
                var loseMessage = new RoundMessage
                            {
                                Result = MessageResult.Win,
                                SelectionArgs = GetSelectionArgs(localSelection),
                                SelectedValue = localSelection
                            };
                _winAmount = response.icons[0];
                loseMessage.SetValue("WINVAL", _winAmount)
                    .SetValue("WINAMOUNT", response.multiplayer * _winAmount)
                    .SetValue("TOTALWIN", response.amount)
                    .SetValue("CURPICK", _curPick)
                    .SetValue("MULTCURRENT", _multList[_curPick])
                    .SetValue("MULTNEXT", _multList[_curPick + 1])
                    .SetValue("CURPICK+1", _curPick + 1)
                    .SetValue("RESULT", "lose")
                    .SetValue("TEXTTYPE","lose_text")
                    .SetValue("MANITEMEVENT", "item" + localSelection)
                    .SetValue("POPUPEND", string.Format("text{0}PlaceholderLose", localSelection));
                _curPick++;
                yield return loseMessage;

                var revealMessage = new RoundMessage
                {
                    Result = MessageResult.ShowAll
                };

                // Entries that are not string-keyed dictionaries are dropped; kept ones need
                // numeric position, value and type keys.
                var zIcons = response.zIcons.OfType<Dictionary<string, object>>().ToArray();
                var data = new List<Tuple<int, double, int>>(zIcons.Length);
                foreach (var icon in zIcons)
                {
                    data.Add(new Tuple<int, double, int>(Convert.ToInt32(icon["position"]), Convert.ToDouble(icon["value"]), Convert.ToInt32(icon["type"])));
                }

                // Here values lists losing positions; the current selection is left out.
                revealMessage.SetValue("LOSEINDEXES", response.values.Select(x=>x).Where(x => x != localSelection).ToArray());
                var zPositions = new List<int>();
                var zValues = new List<double>();
                var notZeroValues = new List<double>();
                foreach (var item in data)
                {
                    // A winning reveal must be neither a losing position nor pressed, which
                    // includes the selection added above.
                    if (!response.values.Contains(item.Item1) && !_pressedButtons.Contains(item.Item1))
                    {
                        zPositions.Add(item.Item1);
                        zValues.Add(item.Item2);
                    }
                    // Values equal to the win just shown are skipped by exact double comparison,
                    // e.g. 150 when icons[0] is 50 and the multiplier 3.
                    if (item.Item2 != response.multiplayer * _winAmount)
                    {
                        notZeroValues.Add(item.Item2);
                    }

                }
                revealMessage.SetValue("WININDEXES", zPositions.ToArray())
                .SetValue("LOSEVALUES", notZeroValues.Select(x => x).ToArray())
                .SetValue("WINVALUES", zValues.ToArray());
                yield return revealMessage;
            }
        }

        /// <summary>
        /// The index is recorded later, when the response is converted; a null from Queue.Proceed
        /// leaves the selection unsent.
        /// </summary>
        protected override void OnUserSelection(object sender, SelectionEventArgs e)
        {
            if (_pressedButtons.Contains(e.Index))
            {
                return;
            }
            var args = Queue.Proceed(e);
            if (args != null)
            {
                LastSelection = args;
                SendSelectionRequest(e.ValueToServer, null);
            }
        }

        #endregion

        #region support methods
        private List<int> _pressedButtons = new List<int>();

        private void SetMultipliers(int[] mul, IRoundMessage msg)
        {
            msg.SetValue("MULIND", Enumerable.Range(1, 15));
            msg.SetValue("MULVAL", mul);
        }
        #endregion
    }
}
