/*
 * Runs a nine-button pick bonus: the player starts with four picks, and each server response
 * becomes a short sequence of round messages for the client. A positive amount adds to the running
 * total and produces a start message plus a win message. A zero or negative amount instead grants
 * one extra pick and raises the prize colour one stage (bronze, silver, gold). Once the bonus
 * state is closed, the last pick is followed by a reveal of every unpressed button and sound
 * changes. Restoring replays the stored choices through the same message builders and shares the
 * pick counters, totals and pressed-button list with live play.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;



namespace BRITEVEX.Machines.MiniGames
{
    internal class MiniGame277 : MiniGameBase
    {
        #region constants

        /// <summary>
        /// Keys under which values are written into round messages; the constants after this group
        /// are the values written.
        /// </summary>
        private const string PopupAnim = "POPUPANIM";
        private const string TotalWin = "TOTALWIN";
        private const string AllPrizes = "ALLPRIZES";
        private const string PicksLeft = "PICKSLEFT";
        private const string PickState = "PICKSTATE";
        private const string WinItem = "WINITEM";
        private const string PrevTotalWin = "PREVTOTALWIN";
        private const string WinPoints = "WINPOINTS";
        private const string SelectedIndex = "SELECTEDINDEX";
        private const string PrizeColor = "PRIZECOLOR";
        private const string LosePoints = "LOSEPOINTS";
        private const string LoseState = "LOSESTATE";
        private const string WinSound = "WINSOUND";
        private const string Sound = "SOUND";
        private const string SoundState = "SOUNDSTATE";
        private const string UnSelected = "UNSELECTED";

        /// <summary>
        /// Prize colour names returned by GetPrizeColor for each ValueStage.
        /// </summary>
        private const string Bronze = "bronze";
        private const string Silver = "silver";
        private const string Gold = "gold";

        private const string Pick = "pick";
        private const string Picks = "picks";

        /// <summary>
        /// Reveal states for unpressed buttons at the end: dimmed_1 for a positive hidden value,
        /// dimmed_2 otherwise.
        /// </summary>
        private const string Dimmed1 = "dimmed_1";
        private const string Dimmed2 = "dimmed_2";

        private const string Play = "play";
        private const string Default = "default";
        private const string Win = "win";
        private const string BigWin = "bigwin";
        private const string Off = "off";
        
        private const string Sounds = "sounds";
        private const string BgSound = "bg_sound";

        #endregion

        #region fields

        /// <summary>
        /// Current prize stage; each big win moves it one step up the enum.
        /// </summary>
        private ValueStage _valueStage = ValueStage.Bronze;
        
        /// <summary>
        /// Number of picks already used, counted up in CreateStartMessage.
        /// </summary>
        private int _currentPick;

        /// <summary>
        /// Total picks allowed so far. It starts at 4 and each big win adds one, so picks left is
        /// this minus _currentPick.
        /// </summary>
        private int _prevMaxPicks;

        /// <summary>
        /// Button indexes (0 to 8) already chosen, used to reject repeat presses and to work out
        /// which buttons are still unselected.
        /// </summary>
        private List<int> _pressedButtons = new List<int>();

        /// <summary>
        /// Running prize total, and the total as it stood before the latest pick, so the win
        /// message can carry both the old and the new value.
        /// </summary>
        private double _winAmount;
        private double _prevAmount;

        #endregion

        #region overrides

        protected override void InitializeStartMessage(IRoundMessage initMessage, CommonResponse bonusMessage)
        {
            // Zero means no pick limit has been set yet, so the initial allowance of 4 is applied.
            if (_prevMaxPicks == 0)
            {
                _prevMaxPicks = 4;
            }

            initMessage.SetValue(PopupAnim, Play);
            initMessage.SetValue(TotalWin, 0);
            initMessage.SetValue(AllPrizes, GetPrizeColor(ValueStage.Bronze));
            initMessage.SetValue(PicksLeft, 4);

            // The bonus-specific keys are set before the base call, and Picks is overwritten after
            // it, so the value 6 is the one that remains.
            base.InitializeStartMessage(initMessage, bonusMessage);

            initMessage.Picks = 6;
        }

        protected override INextRoundMessage CreateRestoreMessages(CommonResponse bonusMessage)
        {
            // Restores only when the response lists icons; otherwise returns an empty message for
            // round 0.
            if (bonusMessage.icons != null && bonusMessage.icons.Any())
            {
                return RestoreBonusLevel(bonusMessage);
            }
            else return new NextRoundMessage(0, new RoundMessage());
        }

        #region private Functions

        private INextRoundMessage RestoreBonusLevel(CommonResponse restoreMessage)
        {
            var index = 0;
            _currentPick = 0;
            _prevMaxPicks = 4;
            // Every stored choice goes into the pressed list before replay, so replayed big-win
            // messages leave all restored buttons out of their unselected lists.
            _pressedButtons = restoreMessage.userChoices.ToList();
            foreach (var choice in restoreMessage.userChoices.ToList())
            {
                _prevAmount = _winAmount;
                // values is indexed by button, so the amount behind each choice decides whether it
                // is replayed as a win or as a big win.
                if (restoreMessage.values[choice] > 0)
                {
                    _winAmount += restoreMessage.values[choice];
                    
                    RestoreMessages.Add(CreateStartMessage(choice, false, true));
                    RestoreMessages.Add(CreateWinMessage(restoreMessage.values[choice], choice, true));
                }
                else
                {
                    RestoreMessages.Add(CreateStartMessage(choice, true, true));
                    RestoreMessages.Add(CreateBigWinMessage(choice, true));
                }
                index++;
            };

            // The final restore message reuses the start setup but sets the popup to "default", so
            // the opening popup animation is not played again on restore.
            return new NextRoundMessage(0, new RoundMessage{ Result = MessageResult.Success}.ApplyAction(m =>
                {
                    InitializeStartMessage(m, restoreMessage);
                    m.SetValue(PopupAnim, Default);
                }));
        }

        protected override IEnumerable<IMessageCore> ConvertResponceToMessage(CommonResponse response, int localSelection)
        {
            // This iterator runs lazily: the pressed-button and total updates happen only when the
            // caller enumerates it, and only during round 0; other rounds produce nothing.
            if (MiniGameEngine.CurrentRoundIndex == 0)
            {
                _pressedButtons.Add(localSelection);
                _prevAmount = _winAmount;
                if (GameState != BonusState.Closed)
                {
                    // A non-positive levelAmount marks a big win, which grants an extra pick
                    // instead of adding prize money.
                    if (response.levelAmount > 0)
                    {
                        _winAmount += response.levelAmount;
                        yield return CreateStartMessage(response.userSelection, false);
                        yield return CreateWinMessage(response.levelAmount, response.userSelection);
                    }
                    else
                    {
                        yield return CreateStartMessage(response.userSelection, true);
                        yield return CreateBigWinMessage(response.userSelection);
                    }
                }
                else
                {
                    // On the closing pick the amount is always treated as an ordinary win, with no
                    // big-win branch.
                    _winAmount += response.levelAmount;
                    yield return CreateStartMessage(response.userSelection, false);
                    yield return CreateWinMessage(response.levelAmount, response.userSelection);

                    var unSelectedIndexes = new List<int>();
                    // Collects the buttons never pressed, out of the nine. For example, with
                    // presses {0, 4, 7} the list is {1, 2, 3, 5, 6, 8}.
                    for(var i = 0; i < 9; i++)
                    {
                        if (!_pressedButtons.Contains(i))
                        {
                            unSelectedIndexes.Add(i);
                        }
                    }
                    // Order matters: the sound change comes first, then the reveal of unpressed
                    // buttons, then the background sound is turned off.
                    yield return CreateLoseMessage(Sounds, Default);
                    yield return CreateFinishMessage(response, unSelectedIndexes);
                    yield return CreateLoseMessage(BgSound, Off);
                }
            }
        }

        private RoundMessage CreateLoseMessage(string soundObjName, string state)
        {
            return new RoundMessage {Result = MessageResult.WagersArea}
                        .ApplyAction(m =>
                            {
                                m.SetValue(Sound, soundObjName);
                                m.SetValue(SoundState, state);
                            });
        }

        private RoundMessage CreateStartMessage(int userSelection, bool isBigWin, bool isRestore = false)
        {
            // The counter rises before the message is built, so picks left already counts this
            // pick. Starting from 4, the first pick leaves 3 and the fourth pick leaves 0.
            _currentPick++;
            return new RoundMessage {Result = MessageResult.AutoBetArea, SelectionArgs = GetSelectionArgs(userSelection), SelectedValue = userSelection, IsRestore = isRestore}
                        .ApplyAction(m =>
                            {
                                var picksLeft = _prevMaxPicks - _currentPick;
                                m.SetValue(PicksLeft, picksLeft);
                                m.SetValue(WinSound, isBigWin ? BigWin : Win);
                                m.SetValue(SelectedIndex, userSelection);
                                // The singular label is used only when exactly one pick remains; 0
                                // and 2 or more both use the plural.
                                m.SetValue(PickState, picksLeft == 1 ? Pick : Picks);
                                // A big win always shows item 5; an ordinary win shows a random
                                // item from 1 to 4, because the upper bound of Random.Next is
                                // exclusive.
                                m.SetValue(WinItem,
                                           isBigWin
                                               ? "5"
                                               : new Random().Next(1, 5).ToString(CultureInfo.InvariantCulture));
                            });
        }

        private RoundMessage CreateWinMessage(double winPoints, int userSelection, bool isRestore = false)
        {
            return new RoundMessage {Result = MessageResult.MembershipQuestion, SelectionArgs = GetSelectionArgs(userSelection), SelectedValue = userSelection, IsRestore = isRestore}
                        .ApplyAction(m =>
                            {
                                m.SetValue(SelectedIndex, userSelection);
                                m.SetValue(PrevTotalWin, _prevAmount);
                                m.SetValue(TotalWin, _winAmount);
                                m.SetValue(WinPoints, winPoints);
                            });
        }

        private RoundMessage CreateBigWinMessage(int userSelection, bool isRestore = false)
        {
            // Both the extra pick and the stage change come before the message is built. For
            // example, a big win on the second pick raises the allowance to 5 and leaves 3 picks.
            _prevMaxPicks++;
            _valueStage = _valueStage + 1;
            return new RoundMessage
                {
                    Result = MessageResult.JackpotArea,
                    SelectionArgs = GetSelectionArgs(userSelection),
                    SelectedValue = userSelection,
                    IsRestore = isRestore
                }
                        .ApplyAction(m =>
                            {
                                var picksLeft = _prevMaxPicks - _currentPick;
                                var list = new List<int>();
                                for (var i = 0; i < 9; i++)
                                {
                                    if (!_pressedButtons.Contains(i))
                                    {
                                        list.Add(i);
                                    }
                                }
                                m.SetValue(UnSelected, list);
                                m.SetValue(PicksLeft, picksLeft);
                                m.SetValue(SelectedIndex, userSelection);
                                m.SetValue(PickState, picksLeft == 1 ? Pick : Picks);
                                m.SetValue(PrizeColor, GetPrizeColor(_valueStage));
                            });
        }

        private RoundMessage CreateFinishMessage(CommonResponse response, List<int> unSelectedIndexes)
        {
            return new RoundMessage {Result = MessageResult.TimeArea}
                        .ApplyAction(m =>
                            {
                                m.SetValue(UnSelected, unSelectedIndexes);
                                // The Select result is lazy and is enumerated twice, once for
                                // LosePoints and once to build the states below.
                                var values = unSelectedIndexes.Select(i => response.values[i]);
                                m.SetValue(LosePoints, values);

                                var states = new List<string>(response.values.Count());
                                // Each hidden value maps to its own state. For example, unpressed
                                // buttons with values 0 and 50 give dimmed_2 and dimmed_1.
                                states.AddRange(values.Select(v => v > 0 ? Dimmed1 : Dimmed2));
                                m.SetValue(LoseState, states);
                            });
        }

        private string GetPrizeColor(ValueStage stage)
        {
            // Only the three defined stages have a colour; any other value throws
            // ArgumentOutOfRangeException.
            switch (stage)
            {
                case ValueStage.Bronze:
                    return Bronze;
                case ValueStage.Silver:
                    return Silver;
                case ValueStage.Gold:
                    return Gold;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        #endregion

        protected override void OnUserSelection(object sender, SelectionEventArgs e)
        {
            // Presses on a button that is already chosen are ignored before they reach the queue.
            if (_pressedButtons.Contains(e.Index))
            {
                return;
            }
            var resultSelection = Queue.Proceed(e);
            // A null result from the queue stops the selection: no last selection is stored and no
            // server request is sent.
            if (resultSelection == null)
            {
                return;
            }
            LastSelection = resultSelection;
            SendSelectionRequest(e.ValueToServer, null);
        }

        #endregion

        /// <summary>
        /// Numbered from 1, so adding 1 to a stage moves it to the next colour.
        /// </summary>
        private enum ValueStage
        {
            Bronze = 1,
            Silver = 2,
            Gold = 3,
        }
    }
}
