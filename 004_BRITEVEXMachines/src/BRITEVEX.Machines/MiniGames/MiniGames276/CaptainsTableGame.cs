/*
 * Runs a two-stage pick bonus. The player first picks crew members from 4 upper buttons, and each
 * pick adds an increment. The player then picks from 16 lower plates, where a plate can win, can
 * be a key (after which the crew buttons are offered again) or can lose and reveal every plate.
 * Each Create*Message method updates the shared pick lists, increments and TotalWinAmount, then
 * builds a RoundMessage or NextRoundMessage whose keyed values tell the client which buttons are
 * selected, active, dimmed or touchable. A plate win is worth its own amount plus the sum of all
 * increments so far. CreateRestoreMessage reloads this state from the server response, and
 * CreateInitMessage redraws the whole board from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MinigameEngine.Infrastructure.Messaging;
using BRITEVEX.Shared.API.Model.GameNRE;
using MinigameEngine.Core.Messaging;
using BRITEVEX.Shared.Utils;

namespace BRITEVEX.Machines.MiniGames.MiniGames276
{
    /// <summary>
    /// Holds one session's state between picks; every pick and message method calls CheckIfActive
    /// first, except CreateFirstRoundMessage and CreateRestoreMessage.
    /// </summary>
    public class CaptainsTableGame : LoveBoatGameBase
    {
        /// <summary>
        /// The first three keys are also looked up in the restore response's additionalValues, so
        /// their exact spelling, misspellings included, is what gets matched there.
        /// </summary>
        private const string StrUserChoice = "USER_CHOISE_IN_NEW_LEWEL";
        private const string StrAdditionalItems = "ADDITIONAL_ITEMS";
        private const string StrRestoreChoices = "RESTORE_CHOISES";
        private const string StrBonusRound = "BONUS_ROUND";
        private const string StrRestoreIcons = "RESTORE_ICONS";
        private const string StrUnSelectedUpperBtns = "UNSELECTEDUPPERBTNS";
        private const string StrUnSelectedLowerBtns = "UNSELECTEDLOWERBTNS";
        private const string StrSelectedUpperBtns = "SELECTEDUPPERBTNS";
        private const string StrSelectedLowerBtns = "SELECTEDLOWERBTNS";
        private const string StrAllLowerBtns = "ALLLOWERBTNS";
        private const string StrAllUpperBtns = "ALLUPPERBTNS";
        private const string StrPointsWin = "POINTSWIN";
        private const string StrUpperPointsWin = "UPPERPOINTSWIN";
        private const string StrLowerPointsWin = "LOWERPOINTSWIN";
        private const string StrPointsWinIncremented = "POINTSWININCREMENTED";
        private const string StrUpperActiveState = "UPPERACTIVESTATE";
        private const string StrLowerActiveState = "LOWERACTIVESTATE";
        private const string StrLowerTouchable = "LOWERTOUCHABLE";
        private const string StrUpperTouchable = "UPPERTOUCHABLE";
        private const string StrBgState = "BGSTATE";
        private const string StrInstrState = "INSTRSTATE";
        private const string StrUpperStates = "UPPERSTATES";
        private const string StrLowerStates = "LOWERSTATES";
        private const string StrDimmedStates = "DIMMEDSTATES";
        private const string StrPointsLowerLose = "POINTSLOWERLOSE";
        private const string StrPrevTotalWin = "PREVTOTALWIN";
        private const string StrTransitionState = "TRANSITIONSTATE";

        /// <summary>
        /// Revealed-icon states: win_st for each crew increment and winning plate, key_st for key
        /// plates.
        /// </summary>
        private const string StrWinStatic = "win_st";
        private const string StrKeyStatic = "key_st";

        private const string StrActive = "active";
        private const string StrNonActive = "nonactive";
        private const string StrAfterSaveState = "after_save_state";
        private const string StrDefault = "default";

        /// <summary>
        /// Per-icon states in the lose message, chosen by the sign of the icon value.
        /// </summary>
        private const string StrDimmedLose = "dimmed_lose";
        private const string StrDimmedWin = "dimmed_win";
        private const string StrDimmedKey = "dimmed_key";

        /// <summary>
        /// True while the crew row is the active one; it drives the active, background, instruction
        /// and touchable values and picks the round index on restore.
        /// </summary>
        public bool IsChooseCrewMember;
        public List<int> CrewMemberButtonsPressed = new List<int>();

        public List<int> PlateButtonsPressed = new List<int>();

        /// <summary>
        /// Normalized crew amounts in pick order; live plate wins add their full sum, and restored
        /// plate values add only a prefix of it.
        /// </summary>
        private List<int> _increments = new List<int>();

        private readonly List<int> _allCrewMemberButtons;
        private readonly List<int> _allPlateButtons;

        /// <summary>
        /// Normalized amounts of winning plates in pick order, with -1 for each key plate; losing
        /// picks are not stored here, so positions need not match PlateButtonsPressed.
        /// </summary>
        private List<int> _platesValues = new List<int>();
        /// <summary>
        /// Stays false until the first board snapshot is built, so TRANSITIONSTATE is "on" only
        /// once; a restore sets it beforehand so resumed sessions get "off".
        /// </summary>
        private bool _wasTransitionPlayed;

        public CaptainsTableGame()
        {
            _allCrewMemberButtons = CreateButtonsIndexes(4);
            _allPlateButtons = CreateButtonsIndexes(16);
        }

        /// <summary>
        /// The result is chosen on the amount truncated to Int32: zero is Lose, negative is BigWin
        /// (a key), positive is Win. Only positive amounts raise the total, by the normalized
        /// amount plus all increments, e.g. 10 with increments [2, 4] adds 16.
        /// </summary>
        public override void AddWinAmount(double amount)
        {
            CheckIfActive();

            if ((Int32)amount == 0)
            {
                LastPickResult = PickResult.Lose;
            }
            else if (amount < 0)
            {
                LastPickResult = PickResult.BigWin;
            }
            else if (amount > 0)
            {
                LastPickResult = PickResult.Win;
            }

            TotalWinAmount += amount > 0 ? CalculateFinalAmount(GetNormalAmount(amount)) : 0;
        }

        /// <summary>
        /// With no crew picked yet the amount comes back unchanged.
        /// </summary>
        private double CalculateFinalAmount(double amount)
        {
            return amount + _increments.Sum();
        }

        /// <summary>
        /// Records a crew pick: its normalized level amount becomes a new increment and is also
        /// added to the total at once, so it counts both now and in every later plate win. The
        /// reply has 0 picks and lists the crew buttons still free.
        /// </summary>
        public IMessageCore CreatePickCrewMemberMessage(CommonResponse bonusMessage, SelectionEventArgs localSelection)
        {
            CheckIfActive();
            
            IsChooseCrewMember = false;
            IsVideoPlaying = true;

            _increments.Add((int)GetNormalAmount(bonusMessage.levelAmount));

            CrewMemberButtonsPressed.Add(localSelection.Index);

            TotalWinAmount += GetNormalAmount(bonusMessage.levelAmount);

            // The double total is truncated to Int32 for the client.
            var message = new RoundMessage(MessageResult.Bonus)
                              {
                                  Picks = 0,
                                  SelectionArgs = localSelection,
                                  TotalWin = (Int32)TotalWinAmount
                              };

            message.SetValue(StrUnSelectedUpperBtns, _allCrewMemberButtons.Except(CrewMemberButtonsPressed));
            message.SetValue(StrPointsWin, GetNormalAmount(bonusMessage.levelAmount));

            return message;
        }

        /// <summary>
        /// Starts in the crew phase on FirstRoundIndex with one pick; pick lists, increments and
        /// total are left as they are.
        /// </summary>
        public override NextRoundMessage CreateFirstRoundMessage()
        {
            IsChooseCrewMember = true;

            LastPickResult = PickResult.None;

            return new NextRoundMessage(FirstRoundIndex, CreateInitMessage(1));
        }

        /// <summary>
        /// A missing or false USER_CHOISE flag means the plate phase: round FirstRoundIndex + 1
        /// with 30 picks; true means the crew phase on FirstRoundIndex with 1 pick.
        /// </summary>
        public override NextRoundMessage CreateRestoreMessage(CommonResponse bonusMessage)
        {
            _wasTransitionPlayed = true;
            if (bonusMessage.additionalValues.ContainsKey(StrUserChoice))
            {
                IsChooseCrewMember = (bool)bonusMessage.additionalValues[StrUserChoice];
            }
            else
            {
                IsChooseCrewMember = false;
            }

            var roundIndex = IsChooseCrewMember ? FirstRoundIndex : FirstRoundIndex + 1;

            // Button indexes are kept as stored. Each stored value must be an object[], because
            // the as-cast gives null otherwise and Select then throws; missing keys give empty
            // lists.
            CrewMemberButtonsPressed = bonusMessage.additionalValues.ContainsKey(StrAdditionalItems) ? 
                (bonusMessage.additionalValues[StrAdditionalItems] as object[])
                    .Select(Convert.ToInt32)
                    .ToList() : new List<int>();

            PlateButtonsPressed = bonusMessage.additionalValues.ContainsKey(StrRestoreChoices) ? 
                (bonusMessage.additionalValues[StrRestoreChoices] as object[])
                    .Select(Convert.ToInt32)
                    .ToList() : new List<int>();

            // Increments and plate values go through GetNormalAmount and Int32 truncation,
            // matching how the live path stores them.
            _increments = (bonusMessage.additionalValues.ContainsKey(StrBonusRound)
                ? (bonusMessage.additionalValues[StrBonusRound] as object[]).Select(Convert.ToInt32).ToList()
                : new List<int>())
                .Select(i => (Int32) GetNormalAmount(i)).ToList();

            _platesValues = (bonusMessage.additionalValues.ContainsKey(StrRestoreIcons)
                ? (bonusMessage.additionalValues[StrRestoreIcons] as object[]).Select(Convert.ToInt32).ToList()
                : new List<int>())
                .Select(i => (Int32)GetNormalAmount(i)).ToList(); 
            // The total is taken from the response, not recomputed from the restored lists.
            TotalWinAmount = GetNormalAmount(bonusMessage.amount);

            return new NextRoundMessage(
                roundIndex,
                CreateInitMessage(roundIndex == FirstRoundIndex ? 1 : 30));
        }

        /// <summary>
        /// Builds a full-board snapshot: free and selected buttons in both rows, each revealed
        /// value and state, and which row is active. It is used for the first round, for restores
        /// and for the switch to plates.
        /// </summary>
        private RoundMessage CreateInitMessage(int picks)
        {
            var message = new RoundMessage(MessageResult.Roll) {TotalWin = (Int32) TotalWinAmount, Picks = picks};
            var upper = _allCrewMemberButtons.Except(CrewMemberButtonsPressed).ToList();
            var lower = _allPlateButtons.Except(PlateButtonsPressed).ToList();


            // Select gives no index here, so each plate's position is recovered by counting how
            // often its value has appeared so far and taking that occurrence among all positions
            // holding the value: for [5, 7, 5] the second 5 has count 2 and maps to index 2.
            var duplicateItemsCounter = new Dictionary<Double, Int32>();

            var lowerPointWins =_platesValues.Select(i =>
            {
                // Key plates show as -1 and are left out of the occurrence count.
                if (i < 0)
                {
                    return -1;
                }

               if (!duplicateItemsCounter.ContainsKey(i))
               {
                   duplicateItemsCounter.Add(i, 1);
               }
               else
               {
                   duplicateItemsCounter[i]++;
               }

                var indexes = new List<Int32>();
                int counter = 0;
                foreach (var itemIndex in _platesValues)
                {
                    if (itemIndex == i)
                    {
                        indexes.Add(counter);
                    }

                    counter++;
                }

                return CalculateRestoreValue(indexes[duplicateItemsCounter[i]-1], _platesValues, _increments);
            }).ToList();
            // One win_st state per collected increment.
            var uppers = _increments.Select(v => StrWinStatic).ToList();
            // Positive plate totals show as wins; key plates (-1) show as key_st.
            var lowers = lowerPointWins.Select(v => v > 0 ? StrWinStatic : StrKeyStatic).ToList();

            message.SetValue(StrTransitionState, _wasTransitionPlayed ? "off" : "on");
            message.SetValue(StrAllLowerBtns, _allPlateButtons);
            message.SetValue(StrAllUpperBtns, _allCrewMemberButtons);
            message.SetValue(StrUnSelectedUpperBtns, upper);
            message.SetValue(StrUnSelectedLowerBtns, lower);
            message.SetValue(StrSelectedLowerBtns, PlateButtonsPressed);
            message.SetValue(StrSelectedUpperBtns, CrewMemberButtonsPressed);
            message.SetValue(StrUpperPointsWin, _increments);
            message.SetValue(StrLowerPointsWin, lowerPointWins);
            // The crew row is active in the crew phase; the plate row and background are active in
            // the plate phase.
            message.SetValue(StrUpperActiveState, IsChooseCrewMember ? StrActive : StrNonActive);
            message.SetValue(StrLowerActiveState, IsChooseCrewMember ? StrNonActive : StrActive);
            message.SetValue(StrBgState, IsChooseCrewMember ? StrNonActive : StrActive);

            message.SetValue(StrInstrState, IsChooseCrewMember ? StrDefault : StrAfterSaveState);
      
            message.SetValue(StrUpperStates, uppers);
            message.SetValue(StrLowerStates, lowers);

            // Set only after the snapshot, so the first snapshot still carries "on".
            _wasTransitionPlayed = true;
            return message;
        }

        /// <summary>
        /// A plate's total is its value plus the first k + 1 increments, where k is the number of
        /// key plates up to and including it, because each key sends play back to the crew row for
        /// one more increment. Example: values [5, -1, 3] with increments [2, 4] gives 5 + 2 = 7 at
        /// index 0, and 3 + 2 + 4 = 9 at index 2. GetRange throws if increments hold fewer than k +
        /// 1 entries.
        /// </summary>
        private Int32 CalculateRestoreValue(Int32 index, List<int> values, List<int> increments)
        {
            if (values[index] < 0)
            {
                return 0;
            }


            var tempItems = values.GetRange(0, index + 1);

            var itemsCount = tempItems.Count(v => v < 0) + 1;

            var itemValue = values[index] + increments.GetRange(0, itemsCount).Sum();
            return itemValue;
        }

        /// <summary>
        /// Records a winning plate and reports both its raw normalized amount and that amount plus
        /// all increments.
        /// </summary>
        public IMessageCore CreateWinMessage(CommonResponse bonusMessage, SelectionEventArgs localSelection)
        {
            CheckIfActive();
         
            PlateButtonsPressed.Add(localSelection.Index);
            _platesValues.Add((int)GetNormalAmount(bonusMessage.levelAmount));

            IsChooseCrewMember = false;

            var message = new RoundMessage(MessageResult.Win)
            {
                SelectionArgs = localSelection,
                TotalWin = (Int32)TotalWinAmount
            };

            var finalWinAmount = CalculateFinalAmount(GetNormalAmount(bonusMessage.levelAmount));

            // This is the total before the pick only if AddWinAmount already added finalWinAmount:
            // a total of 30 after adding 16 gives 14.
            message.SetValue(StrPrevTotalWin, TotalWinAmount - finalWinAmount);
            message.SetValue(StrPointsWin, GetNormalAmount(bonusMessage.levelAmount));
            message.SetValue(StrAllLowerBtns, _allPlateButtons);
            message.SetValue(StrAllUpperBtns, _allCrewMemberButtons);
            message.SetValue(StrSelectedUpperBtns, CrewMemberButtonsPressed);
            message.SetValue(StrUnSelectedLowerBtns, _allPlateButtons.Except(PlateButtonsPressed));
            message.SetValue(StrPointsWinIncremented, finalWinAmount);

            return message;
        }

        /// <summary>
        /// A key plate is stored as -1 so the restore can count it, and the reply offers the
        /// unpicked crew buttons for the next crew pick.
        /// </summary>
        public IMessageCore CreateBigWinMessage(SelectionEventArgs localSelection)
        {
            CheckIfActive();
          
            PlateButtonsPressed.Add(localSelection.Index);
            _platesValues.Add(-1);

            var message = new RoundMessage(MessageResult.BigWin)
            {
                Picks = 0,
                SelectionArgs = localSelection
            };

            message.SetValue(StrAllUpperBtns, _allCrewMemberButtons);
            message.SetValue(StrUnSelectedUpperBtns, _allCrewMemberButtons.Except(CrewMemberButtonsPressed));

            message.SetValue(StrAllLowerBtns, _allPlateButtons);

            return message;
        }

        /// <summary>
        /// Records the pick but not its value. The response icons reveal every plate: their
        /// normalized values, and a dimmed state of lose for 0, win for positive and key for
        /// negative.
        /// </summary>
        public IMessageCore CreateLoseMessage(CommonResponse bonusMessage, SelectionEventArgs localSelection)
        {
            CheckIfActive();
            
            PlateButtonsPressed.Add(localSelection.Index);

            IsChooseCrewMember = false;

            var message = new RoundMessage(MessageResult.Lose)
            {
                SelectionArgs = localSelection
            };

            message.SetValue(StrAllUpperBtns, _allCrewMemberButtons);
            message.SetValue(StrAllLowerBtns, _allPlateButtons);
        
            message.SetValue(StrPointsLowerLose, bonusMessage.icons.Select(i => GetNormalAmount(i)));
            message.SetValue(
                StrDimmedStates,
                bonusMessage.icons.Select(i => i == 0 ? StrDimmedLose : i > 0 ? StrDimmedWin : StrDimmedKey));

            return message;
        }

        /// <summary>
        /// FirstRoundIndex and FirstRoundIndex + 1 are the crew and plate rounds, so crew index 0
        /// maps to FirstRoundIndex + 2 and index 3 maps to FirstRoundIndex + 5.
        /// </summary>
        public IMessageCore CreateStartVideoMessage(int selectedIndex)
        {
            CheckIfActive();

            IsVideoPlaying = true;

            return new NextRoundMessage(FirstRoundIndex + selectedIndex + 2, new RoundMessage());
        }

        public IMessageCore CreateStopSoundMessage()
        {
            CheckIfActive();

            return new RoundMessage(MessageResult.StopSound);
        }

        /// <summary>
        /// Ends the video and enters the plate round with 30 picks and a fresh board snapshot.
        /// </summary>
        public IMessageCore CreateSwitchToPlatesMessage()
        {
            CheckIfActive();

            IsChooseCrewMember = false;
            IsVideoPlaying = false;

            return new NextRoundMessage(FirstRoundIndex + 1, CreateInitMessage(30));
        }

        /// <summary>
        /// The touchable flags are bool.ToString strings, so exactly one row is "True", chosen by
        /// the current phase.
        /// </summary>
        public IMessageCore CreateBlockSomeButtonsMessage()
        {
            CheckIfActive();

            var message = new RoundMessage(MessageResult.Intermediate);

            message.SetValue(StrAllLowerBtns, _allPlateButtons);
            message.SetValue(StrLowerTouchable, (!IsChooseCrewMember).ToString());

            message.SetValue(StrAllUpperBtns, _allCrewMemberButtons);
            message.SetValue(StrUpperTouchable, IsChooseCrewMember.ToString());

            return message;
        }

        public IMessageCore CreateBlockAllButtonsMessage()
        {
            CheckIfActive();

            var message = new RoundMessage(MessageResult.Intermediate);

            message.SetValue(StrAllLowerBtns, _allPlateButtons);
            // "False" matches the spelling that bool.ToString produces in the message above.
            message.SetValue(StrLowerTouchable, "False");

            message.SetValue(StrAllUpperBtns, _allCrewMemberButtons);
            message.SetValue(StrUpperTouchable, "False");

            return message;
        }
    }
}
