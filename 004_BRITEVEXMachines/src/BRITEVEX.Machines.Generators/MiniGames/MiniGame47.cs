/*
 * Runs a multi-round pick mini-game. Each server response becomes a lose, win or big-win round
 * message with display states for every item, and once the round counter reaches LastRoundIndex -
 * 1 a final pick follows. The mutable _currentRound links the flow: the start message and
 * CreateNextRoundMessage read it, only CreateNextRoundMessage advances it, and
 * CreateRestoreMessages rebuilds it from the step history so a resumed game continues at the right
 * round. Restore also replays every past step as one Finish message with element names, values and
 * states for each item. _isWin is set when the final pick is converted and decides the STATE the
 * finish message carries.
 */
namespace BRITEVEX.Machines.MiniGames
{
    using System.Collections.Generic;
    using System.Linq;

    using MinigameEngine.Core.Messaging;
    using MinigameEngine.Infrastructure.Messaging;

    using BRITEVEX.Machines.MiniGames.Infra;
    using BRITEVEX.Shared.API.Model.GameNRE;

    public class MiniGame47 : MiniGameBase
    {
        private const string Elements = "ELEMENTS";

        private const string Indexes = "INDEXES";

        private const string Stage = "STAGE";

        private const string Rows = "ROWS";

        private const string States = "STATES";

        private const string DimStates = "DIMSTATES";

        private const string State = "STATE";

        private const string SoundState = "SOUNDSTATE";

        private const string Values = "VALUES";

        private const string GoldSound = "gold_sound";

        private const string WinSound = "win_sound";

        private const string Up = "up";

        private const string Lose = "lose";

        private const string LoseDimmed = "lose_dimmed";

        private const string Win = "win";

        private const string WinStatic = "win_static";

        private const string Gold = "gold";

        private const string GoldDimmed = "gold_dimmed";

        private const string GoldStatic = "gold_static";

        private const string Dimmed = "dimmed";

        private const string On1 = "on_1";

        private const string On2 = "on_2";

        private const string RowItemFormat = "row_{0}.item_{1}";

        /// <summary>
        /// Icon or amount value for a losing item; GetFlowerState and the restore loop map it to
        /// lose states.
        /// </summary>
        private const int LoseValue = 0;

        /// <summary>
        /// Big-win marker. Restore compares raw history icons and amounts against it, while for
        /// live picks GetCorrectAmount produces it when the level amount equals the sum of the
        /// positive icons.
        /// </summary>
        private const int BigWinValue = -1;

        private const int PicksPerRound = 1;

        private const int FirstRosesRoundIndex = 1;

        /// <summary>
        /// Rounds below this index use the on_1 sound state and later rounds use on_2, e.g. round 3
        /// gives on_1 and round 4 gives on_2.
        /// </summary>
        private const int QuickMusicRoundIndex = 4;

        /// <summary>
        /// A 1-based round counter that every stage and sound value derives from;
        /// CreateNextRoundMessage advances it and CreateRestoreMessages overwrites it from the
        /// history.
        /// </summary>
        private int _currentRound = 1;

        /// <summary>
        /// Set true only when a final pick is converted and never reset here; GetFinishMessage
        /// turns it into win or lose.
        /// </summary>
        private bool _isWin;

        /// <summary>
        /// Sent as INDEXES with every message from CreateNextRoundMessage, and on restore when the
        /// resumed round is the final pick.
        /// </summary>
        private readonly int[] _ladiesIndexes = { 0, 1, 2 };

        private List<CommonResponse> _restoreHistory;

        protected override void InitializeStartMessage(IRoundMessage initMessage, CommonResponse bonusMessage)
        {
            // On a fresh game the round is 1, so the start message carries STAGE 1 and sound state
            // on_1.
            initMessage.Picks = PicksPerRound;
            initMessage.TotalWin = (int)bonusMessage.amount;
            initMessage.SetValue(Stage, this._currentRound);
            initMessage.SetValue(SoundState, this._currentRound < QuickMusicRoundIndex ? On1 : On2);
        }

        protected override void OnRoundReady(RoundReadyEventArgs e)
        {
            // Only when round 1 has no result yet does the game submit a Pick message to the
            // engine by itself; later rounds, or rounds that already have a result, are left
            // alone.
            if (e.RoundContext.Result == default(MessageResult) && e.RoundIndex == FirstRosesRoundIndex)
            {
                this.MiniGameEngine.ProceedMessage(new RoundMessage(MessageResult.Pick), false);
            }
        }

        protected override INextRoundMessage CreateRestoreMessages(CommonResponse bonusMessage)
        {
            // Each history entry is one completed pick, so resuming after two steps sets the round
            // to 3.
            this._restoreHistory = bonusMessage.bonus_step_history.ToList();
            this._currentRound = this._restoreHistory.Count() + 1;

            RoundMessage restoreRound;
            var rows = new List<int>();
            var icons = new List<int>();
            var elements = new List<string>();
            var states = new List<string>();

            // Rebuilds every past row. Item j of step index is named row_{index}.item_{j}. Its
            // state depends on its value and whether it was the user's selection: -1 gives
            // gold_static or gold_dimmed, 0 always gives lose_dimmed, and any other value gives
            // win_static or dimmed.
            for (var index = 0; index < _restoreHistory.Count; index++)
            {
                rows.Add(index);
                var bonusStep = _restoreHistory[index];
                for (var j = 0; j < bonusStep.icons.Length; j++)
                {
                    var amount = bonusStep.icons[j];
                    var userSelection = j == bonusStep.userSelection;
                    
                    string state;
                    switch (amount)
                    {
                        case BigWinValue:
                            state = userSelection ? GoldStatic : GoldDimmed;
                            break;
                        case LoseValue:
                            state = LoseDimmed;
                            break;
                        default:
                            state = userSelection ? WinStatic : Dimmed;
                            break;
                    }

                    elements.Add(string.Format(RowItemFormat, index, j));
                    icons.Add(amount);
                    states.Add(state);
                }
            }
           
            // All past rows are replayed in one Finish message whose total win is the amount of
            // the latest step; the history must hold at least one step, since Last throws on an
            // empty sequence.
            restoreRound = new RoundMessage(MessageResult.Finish)
                          {
                              Picks = PicksPerRound,
                              TotalWin = (int)this._restoreHistory.Last().amount
                          };
            // The gold sound is chosen when any step's amount, not one of its icons, equals the
            // big-win marker.
            restoreRound.SetValue(SoundState, this._restoreHistory.Any(h => (int)h.amount == BigWinValue) ? GoldSound : WinSound);
            restoreRound.SetValue(Rows, rows);
            // STAGE is the number of completed steps, the same value CreateNextRoundMessage sends
            // after that many live rounds.
            restoreRound.SetValue(Stage, this._currentRound - 1);
            restoreRound.SetValue(Values, icons);
            restoreRound.SetValue(Elements, elements);
            restoreRound.SetValue(States, states);

            // INDEXES is added only when the resumed round equals LastRoundIndex - 1, the round
            // handled by the final pick branch.
            if (this._currentRound == this.MiniGameEngine.LastRoundIndex - 1)
            {
                restoreRound.SetValue(Indexes, this._ladiesIndexes);
            }

            this.RestoreMessages.Add(restoreRound);

            // The message that opens the resumed round repeats the restored total win; for the
            // final pick it carries only INDEXES, otherwise stage and sound just as the live flow
            // would.
            var nextRoundRestoredMessage = new RoundMessage
                                          {
                                              Picks = PicksPerRound,
                                              TotalWin = restoreRound.TotalWin
                                          };
            if (this._currentRound == this.MiniGameEngine.LastRoundIndex - 1)
            {
                nextRoundRestoredMessage.SetValue(Indexes, this._ladiesIndexes);
            }
            else
            {
                nextRoundRestoredMessage.SetValue(Stage, this._currentRound - 1);
                nextRoundRestoredMessage.SetValue(SoundState, this._currentRound < QuickMusicRoundIndex ? On1 : On2);
            }

            return new NextRoundMessage(this._currentRound, nextRoundRestoredMessage);
        }

        protected override IEnumerable<IMessageCore> ConvertResponceToMessage(CommonResponse bonusMessage, int localSelection)
        {
            // Rounds before LastRoundIndex - 1 are flower picks; e.g. with LastRoundIndex 7,
            // rounds 1 to 5 take this branch and round 6 is the final pick.
            if (this._currentRound < this.MiniGameEngine.LastRoundIndex - 1)
            {
                yield return this.CreatePickFlowerMessage(bonusMessage);

                // Because this is an iterator, GameState is read only when the caller asks for the
                // item after the pick message, not when the method is called; a closed bonus ends
                // the sequence without advancing the round.
                if (this.GameState == BonusState.Closed)
                {
                    yield break;
                }

                yield return this.CreateNextRoundMessage();
                yield break;
            }

            // Reaching the final pick sets the flag that GetFinishMessage reports as win.
            this._isWin = true;

            yield return this.CreatePickLadyMessage(bonusMessage);
        }

        protected override IRoundMessage GetFinishMessage(CommonResponse response)
        {
            IRoundMessage message = base.GetFinishMessage(response);
            // STATE is win only if a final pick was converted in this instance, otherwise lose.
            message.SetValue(State, this._isWin ? Win : Lose);
            return message;
        }

        private IMessageCore CreatePickFlowerMessage(CommonResponse bonusMessage)
        {
            // The level amount, reclassified by GetCorrectAmount, selects lose for 0, big win for
            // -1 and win for any other value.
            int amount = GetCorrectAmount(bonusMessage);

            switch (amount)
            {
                case LoseValue:
                    return this.CreateLoseMessage(bonusMessage);
                case BigWinValue:
                    return this.CreateBigWinMessage(bonusMessage);
                default:
                    return this.CreateWinMessage(bonusMessage);
            }
        }

        private IMessageCore CreateBigWinMessage(CommonResponse bonusMessage)
        {
            int[] icons = bonusMessage.icons;
            var pickRound = new RoundMessage
                           {
                               SelectionArgs = GetSelectionArgs(bonusMessage.userSelection),
                               TotalWin = (int)bonusMessage.amount,
                               Result = MessageResult.BigWin
                           };
            // DIMSTATES uses the dimmed gold mapping (lose_dimmed, gold_dimmed, win_dimmed), while
            // STATES holds undimmed states with lose replaced by up, so icons 0, -1 and 5 give up,
            // gold and win.
            pickRound.SetValue(DimStates, icons.Select(i => GetFlowerState(i, true, true)));
            pickRound.SetValue(States, icons.Select(i => GetFlowerState(i, false, false)).Select(i => i.Replace(Lose, Up)));
            pickRound.SetValue(Values, icons);
            pickRound.SetValue(Stage, this._currentRound - 1);
            return pickRound;
        }

        private IMessageCore CreateWinMessage(CommonResponse bonusMessage)
        {
            int[] icons = bonusMessage.icons;
            var pickRound = new RoundMessage
                           {
                               SelectionArgs = GetSelectionArgs(bonusMessage.userSelection),
                               TotalWin = (int)bonusMessage.amount,
                               Result = MessageResult.Win
                           };
            // Any item that is neither lose nor big win is simply dimmed: icons 0, -1 and 5 give
            // lose_dimmed, gold_dimmed and dimmed.
            pickRound.SetValue(States, icons.Select(i => GetFlowerState(i, true, false)));
            pickRound.SetValue(Values, icons);
            pickRound.SetValue(Stage, this._currentRound - 1);
            return pickRound;
        }

        private IMessageCore CreateLoseMessage(CommonResponse bonusMessage)
        {
            int[] icons = bonusMessage.icons;
            var pickRound = new RoundMessage
            {
                SelectionArgs = GetSelectionArgs(bonusMessage.userSelection),
                TotalWin = (int)bonusMessage.amount,
                Result = MessageResult.Lose
            };
            // Uses the same STATES mapping as a win; only Result differs.
            pickRound.SetValue(Stage, this._currentRound - 1);
            pickRound.SetValue(States, icons.Select(i => GetFlowerState(i, true, false)));

            pickRound.SetValue(Values, icons);
            return pickRound;
        }

        private IMessageCore CreatePickLadyMessage(CommonResponse bonusMessage)
        {
            // The final pick message holds only the selection, total win and VALUES, with no stage
            // or states.
            var message = new RoundMessage(MessageResult.Win)
                          {
                              SelectionArgs = GetSelectionArgs(bonusMessage.userSelection),
                              TotalWin = (int)bonusMessage.amount
                          };

            message.SetValue(Values, bonusMessage.icons);
            return message;
        }

        private static int GetCorrectAmount(CommonResponse bonusMessage)
        {
            // Example: icons {0, 5, 10} with level amount 15 yield -1 because 5 + 10 = 15, a level
            // amount of 5 stays 5, and zero or negative amounts are returned unchanged.
            int amount = (int)bonusMessage.levelAmount;
            if (amount > 0)
            {
                int lastStepWin = bonusMessage.icons.Where(i => i > 0).Sum();
                if (amount == lastStepWin)
                {
                    amount = BigWinValue;
                }
            }

            return amount;
        }

        private static string GetFlowerState(int amount, bool isDimmed, bool isGold)
        {
            // Returns lose or lose_dimmed for 0 and gold or gold_dimmed for -1. Any other value
            // gives win when not dimmed, win_dimmed when dimmed and gold, and plain dimmed
            // otherwise.
            switch (amount)
            {
                case LoseValue:
                    return GetDimmedState(Lose, Dimmed, isDimmed);
                case BigWinValue:
                    return GetDimmedState(Gold, Dimmed, isDimmed);
                default:
                    if (!isDimmed)
                    {
                        return Win;
                    }
                    
                    return isGold ? GetDimmedState(Win, Dimmed, true) : Dimmed;
            }
        }

        private static string GetDimmedState(string normalState, string dimmedState, bool isDimmed)
        {
            // Appends '_' plus the dimmed suffix only when asked, e.g. gold with isDimmed gives
            // gold_dimmed.
            return normalState + (isDimmed ? '_' + dimmedState : string.Empty);
        }

        private IMessageCore CreateNextRoundMessage()
        {
            var restoredMessage = new RoundMessage
                                  {
                                      Picks = PicksPerRound
                                  };

            // STAGE is written before the increment, so it equals the round just finished, while
            // the sound is chosen from the new round; e.g. finishing round 3 sends STAGE 3, moves
            // to round 4 and picks on_2.
            restoredMessage.SetValue(Indexes, this._ladiesIndexes);
            restoredMessage.SetValue(Stage, this._currentRound);

            ++this._currentRound;

            restoredMessage.SetValue(SoundState, this._currentRound < QuickMusicRoundIndex ? On1 : On2);
            
            return new NextRoundMessage(this._currentRound, restoredMessage);
        }
    }
}
