/*
 * Runs a pick game in which a choice wins or loses by the server's icon value at the chosen
 * position, and turns each response into messages keyed by the string constants below.
 * ConvertResponceToMessage and CreateRestoreMessages set _roundIndex first, because the message
 * builders and the food and cat helpers all read it. Food names come from level-indexed arrays of
 * five entries, and an item number taken from a key by a level-specific modulus is added to them.
 * Keys for unpicked items and replayed levels come from a shared Random, while the picked item's
 * key is the selection itself.
 */
using System;
using System.Collections.Generic;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using Evtero.Ext;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames
{
    internal class MiniGame8 : MiniGameBase
    {
        /// <summary>
        /// Keys under which values are stored on round messages through SetValue.
        /// </summary>
        private const string UserSelectedItem = "UserSelectedItem";
        private const string TotalWinResult = "TotalWinResult";
        private const string WinValue = "WinValue";
        private const string LevelIndex = "LevelIndex";
        private const string NotSelectedWinItemIds = "NotSelectedWinItemIds";
        private const string NotSelectedWinItemValues = "NotSelectedWinItemValues";
        private const string NotSelectedFoodIds = "NotSelectedFoodIds";
        private const string NotSelectedLoseItemIds = "NotSelectedLoseItemIds";
        private const string SelectedFoodId = "SelectedFoodId";
        private const string SelectedFoodName = "SelectedFoodName";
        private const string SelectedFoodState = "SelectedFoodState";
        private const string CatAnim = "CatAnim";
        private const string CatMove = "CatMove";
        /// <summary>
        /// Zero-based current level; it indexes the five-entry food arrays, so it must lie between
        /// 0 and 4 whenever a round message is built.
        /// </summary>
        private int _roundIndex;

        /// <summary>
        /// Shared source of random keys for food variants of unpicked items and replayed levels.
        /// </summary>
        private Random _generator;

        private readonly string[] _foodNameByLevel = new[]
        {
            "bread_eats",
            "salat_eats",
            "sausage_eats",
            "ketchup_eats",
            "pineapple"
        };

        /// <summary>
        /// Prefixes of food state names; GetSelectedFoodStateName appends an item number, e.g.
        /// "sausage3".
        /// </summary>
        private readonly string[] _foodStatesByLevel = new[] {"bread", "salat", "sausage", "ketchup", "pineapple"};
        
        /// <summary>
        /// bonusFinishType value reported as "big_win"; any other value gives "small_win".
        /// </summary>
        private const int BigWin = 2;

        public MiniGame8()
        {
            _generator = new Random();
        }

        /// <summary>
        /// The start message allows one pick and shows the current total before the base
        /// initialisation runs.
        /// </summary>
        protected override void InitializeStartMessage(IRoundMessage initMessage, CommonResponse bonusMessage)
        {
            initMessage.Picks = 1; 
            initMessage.SetValue(TotalWinResult, bonusMessage.amount.ToCommaSeparatedString());
            base.InitializeStartMessage(initMessage, bonusMessage);
        }


        /// <summary>
        /// The selection is read from the response's userSelection. The level is set before the
        /// result message is built because every helper below reads _roundIndex.
        /// </summary>
        protected override IEnumerable<IMessageCore> ConvertResponceToMessage(CommonResponse bonusMessage, int localSelection)
        {
            int selection = bonusMessage.userSelection;
            _roundIndex = MiniGameEngine.CurrentRoundIndex - 1;
            var roundResultMessage = GetRoundResultMessage(bonusMessage, selection);
            yield return roundResultMessage;
            // Checked only once the result has been consumed; a closed game yields no next round.
            if (GameState != BonusState.Closed)
            {
                yield return GetNextRoundMessage(bonusMessage, MiniGameEngine.CurrentRoundIndex + 1);
            }
        }

        /// <summary>
        /// Replays a resumed game. E.g. bonusLevel 3 sets level 2 and adds BaseGameFinished and
        /// custom animations for levels 0 and 1. It then adds a win message for level 2 and a
        /// next-round message for round 4, and returns the one for round 3. The restored level is
        /// always shown as a win, whatever its icon.
        /// </summary>
        protected override INextRoundMessage CreateRestoreMessages(CommonResponse bonusMessage)
        {
            var selection = bonusMessage.userSelection;
            var totalLevels = bonusMessage.bonusLevel;
            _roundIndex = totalLevels - 1;
            RestoreMessages.Add(new RoundMessage { Result = MessageResult.BaseGameFinished });
            if (totalLevels >= 2)
            {
                for (int i = 0; i < totalLevels - 1; i++)
                {
                    RestoreMessages.Add(GetCustomAnimationMessage(i));
                }
            }
            RestoreMessages.Add(CreateWinMessage(bonusMessage, selection));
            RestoreMessages.Add(GetNextRoundMessage(bonusMessage, totalLevels + 1));

            return GetNextRoundMessage(bonusMessage, totalLevels);
        }

        private RoundMessage GetRoundResultMessage(CommonResponse response, int localSelection)
        {
            RoundMessage roundResultMessage;
            // A positive icon at the picked position is a win; zero or negative is a loss.
            if (response.icons[localSelection] > 0)
            {
                roundResultMessage = CreateWinMessage(response, localSelection);
            }
            else
            {
                roundResultMessage = CreateLoseMessage(response, localSelection);
            }
            return roundResultMessage;
        }

        private RoundMessage CreateWinMessage(CommonResponse response, int localSelection)
        {
            RoundMessage roundMessage = CreateRoundMessage(response, localSelection, MessageResult.WinGame);

            roundMessage.SetValue(TotalWinResult, response.amount.ToCommaSeparatedString());
            roundMessage.SetValue(WinValue, response.levelAmount.ToCommaSeparatedString());

            // The picked food's variant comes from the selection, so the same pick on the same
            // level always shows the same variant.
            roundMessage.SetValue(SelectedFoodId, GetRandomFoodItemIndex(_roundIndex, localSelection));

            return roundMessage;
        }

        private RoundMessage CreateLoseMessage(CommonResponse response, int localSelection)
        {
            RoundMessage roundMessage = CreateRoundMessage(response, localSelection, MessageResult.LoseGame);
            return roundMessage;
        }

        private RoundMessage CreateRoundMessage(CommonResponse response, int localSelection,
            MessageResult messageType)
        {
            var roundMessage = new RoundMessage
            {
                Result = messageType,
                SelectedValue = localSelection,
                SelectionArgs = GetSelectionArgs(localSelection),
            };

            int[] allValues = response.icons;
            var loseItemIds = new List<int>();
            var winItemIds = new List<int>();
            var winItemValues = new List<string>();
            var foodItemIds = new List<int>();

            // Sorts every unpicked position into winners and losers; e.g. icons {0, 5, 0, 3} with
            // pick 1 give win ids {3} and lose ids {0, 2}. Each winner also gets a formatted value
            // and a random food variant, so the three win lists stay the same length and order.
            for (int i = 0; i < allValues.Length; i++)
            {
                int value = allValues[i];
                if (i != localSelection)
                {
                    if (value > 0)
                    {
                        winItemIds.Add(i);
                        winItemValues.Add(((double)value).ToCommaSeparatedString());
                        foodItemIds.Add(GetRandomFoodItemIndex(_roundIndex, GetRandomValue()));
                    }
                    else
                    {
                        loseItemIds.Add(i);
                    }
                }
            }

            roundMessage.SetValue(UserSelectedItem, localSelection);
            roundMessage.SetValue(NotSelectedWinItemIds, winItemIds);
            roundMessage.SetValue(NotSelectedWinItemValues, winItemValues);
            roundMessage.SetValue(NotSelectedFoodIds, foodItemIds);
            roundMessage.SetValue(NotSelectedLoseItemIds, loseItemIds);
            // Name, state and cat ids all use _roundIndex; the cat move id also encodes the pick.
            roundMessage.SetValue(SelectedFoodName, _foodNameByLevel[_roundIndex]);
            roundMessage.SetValue(SelectedFoodState, GetSelectedFoodStateName(_roundIndex, localSelection));
            roundMessage.SetValue(CatAnim, GetCatAnimElementId(_roundIndex));
            roundMessage.SetValue(CatMove, GetCatMoveElementId(_roundIndex, localSelection));

            return roundMessage;
        }

        private NextRoundMessage GetNextRoundMessage(CommonResponse response, int roundIndex)
        {
            return new NextRoundMessage(roundIndex, GetInitRoundMessage(response, roundIndex));
        }

        private RoundMessage GetInitRoundMessage(CommonResponse response, int roundIndex)
        {
            var roundMessage = new RoundMessage
            {
                Picks = 1,
                Result = MessageResult.ClearGame
            };
            roundMessage.SelectionArgs = new SelectionEventArgs(5, -1);
            roundMessage.SelectionArgs.RestoreDefaults = true;
            roundMessage.SetValue(TotalWinResult, response.amount.ToCommaSeparatedString());
            return roundMessage;
        }

        protected override IRoundMessage GetFinishMessage(CommonResponse response)
        {
            IRoundMessage msg = base.GetFinishMessage(response);
            msg.SetValue("WinType", IsBigWin(response) ? "big_win" : "small_win");
            return msg;
        }

        /// <summary>
        /// Custom message that replays a finished level during restore, with a random food variant.
        /// </summary>
        private RoundMessage GetCustomAnimationMessage(int level)
        {
            var roundMessage = new RoundMessage
            {
                Result = MessageResult.Custom
            };
            roundMessage.SetValue(LevelIndex, level);
            roundMessage.SetValue(SelectedFoodName, _foodNameByLevel[level]);
            roundMessage.SetValue(SelectedFoodState, GetSelectedFoodStateName(level, GetRandomValue()));
            return roundMessage;
        }

        private bool IsBigWin(CommonResponse response)
        {
            return response.bonusFinishType == BigWin;
        }

        /// <summary>
        /// Level prefix plus item number; e.g. level 1 with key 7 gives 7 % 5 = 2, so "salat2".
        /// </summary>
        private string GetSelectedFoodStateName(int roundIndex, int randomKey)
        {
            var foodItemId = GetRandomFoodItemIndex(roundIndex, randomKey);
            string name = _foodStatesByLevel[roundIndex] + foodItemId;
            return name;
        }

        /// <summary>
        /// Variants per level: 3 for level 0, 5 for levels 1 and 2, 2 for level 3, and only 0 for
        /// level 4 or any other index; e.g. level 3 with key 9 gives 1.
        /// </summary>
        private int GetRandomFoodItemIndex(int roundIndex, int randomKey)
        {
            int itemId = 0;
            switch (roundIndex)
            {
                case 0:
                    itemId = randomKey % 3;
                    break;
                case 1:
                case 2:
                    itemId = randomKey % 5;
                    break;
                case 3:
                    itemId = randomKey % 2;
                    break;
                case 4:
                    itemId = 0;
                    break;
                default:
                    itemId = 0;
                    break;
            }
            return itemId;
        }

        /// <summary>
        /// Random.Next excludes its upper bound, so keys run from 1 to 99.
        /// </summary>
        private int GetRandomValue()
        {
            return _generator.Next(1, 100);
        }

        /// <summary>
        /// Scene path of a level's cat; e.g. level 2 gives "catHolder_2.cat_anim".
        /// </summary>
        private string GetCatAnimElementId(int roundIndex)
        {
            return "catHolder_" + roundIndex + ".cat_anim";
        }

        /// <summary>
        /// Appends the pick; e.g. level 2 and pick 3 give "catHolder_2.cat_anim.cat_move3".
        /// </summary>
        private string GetCatMoveElementId(int roundIndex, int localSelection)
        {
            return GetCatAnimElementId(roundIndex) + ".cat_move" + localSelection;
        }
    }
}
