/*
 * Turns each tally box bonus server response into the DTOs the bonus view plays. The start,
 * restore, click and finish hooks read entries of response.additionalValues: FuFuCoins,
 * NotWinFuFuCoins, TallyBoxCoinsCount, TallyBoxMultipliers, TallyBoxCurrentStep and BetAmount.
 * They map the numeric codes in those entries to animation and state strings. Two fields carry
 * state between calls: the multiplier map, which start or restore fills and later DTOs reuse, and
 * the previous response's coin faces, which are compared with the new faces to pick a flip
 * animation. So start or restore must run before the first click or finish.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.MiniGames.Common.DataDrivenMiniGame;

namespace BRITEVEX.Machines.Slots.Bonus.TallyBoxBonus
{
    /// <summary>
    /// Only the four Create*Dto overrides are entry points, and every helper reads the response
    /// dictionary again. A present key whose value is not a Dictionary&lt;string, object&gt; makes
    /// the cast throw InvalidCastException.
    /// </summary>
    internal class TallyBoxBonusGameDataBuilder : BonusDataBuilderBase
    {
        private readonly int _lastBonusStep;
        /// <summary>
        /// Box index just before the last step. For lastBonusStep 5 this is 4, and its string key
        /// "4" is what GetPrevouseTallyBoxValues looks up in TallyBoxCoinsCount.
        /// </summary>
        private readonly int _penultimateTallyTextBoxIndex;
        private readonly string _penultimateTallyTextBoxKey;

        /// <summary>
        /// Multiplier per tally box index. Start and restore replace it, and every later click and
        /// finish DTO receives it unchanged; it stays null until one of those two runs.
        /// </summary>
        private Dictionary<int, int> _miltiplayerValues = null;
        /// <summary>
        /// Maps coin index to face code (0 or 1) from the last start, restore or click response.
        /// GetAnimationCoinState reads it as the face a coin showed before this response.
        /// </summary>
        private Dictionary<int, int> _prevResponseCoinsData = null;

        public TallyBoxBonusGameDataBuilder(int lastBonusStep)
        {
            _lastBonusStep = lastBonusStep;
            _penultimateTallyTextBoxIndex = lastBonusStep - 1;
            _penultimateTallyTextBoxKey = _penultimateTallyTextBoxIndex.ToString();
        }

        protected override BonusDtoBase CreateStartDto(CommonResponse response,
            BonusGameState bonusGameState)
        {
            // Stored before the start DTO is built, so every coin is compared with itself: face 0
            // becomes animl_heads_heads and face 1 becomes animl_tails.
            _prevResponseCoinsData = GetCoinsData(response);
            var dto = GetStartDto(response, bonusGameState);
            return dto;
        }

        protected override BonusDtoBase CreateRestoreDto(CommonResponse response,
            BonusGameState bonusGameState)
        {
            // The multipliers are refilled first because the restore DTO constructor reads the
            // field directly.
            StoreMultiplayersValues(response);
            var dto = new TallyBoxBonusRestoreDto(
                GetRestoringCoinsData(response),
                GetInitialWinAmount(response),
                _miltiplayerValues,
                GetRestoredTallyBoxData(response),
                bonusGameState 
            );
            // Saved after the DTO is built, so the first click after a restore animates from the
            // restored faces.
            _prevResponseCoinsData = GetCoinsData(response);
            return dto;
        }

        protected override BonusDtoBase CreateClickDto(CommonResponse response,
            BonusGameState bonusGameState)
        {
            // Stay coins get win_head or win_tail because getWinState keeps its default of true. A
            // click sends no initial coin states and no previous box.
            var coinsDto = new TallyBoxBonusCoinsDto(
                GetStayCoinsSatesData(response, false, false), 
                GetLosesCoinsSatesData(response), 
                GetCurrentTallyBoxCurrentCoinValue(response), 
                GetTallyBoxCoints(response),
                null,
                null
                );

            var dto = new TallyBoxBonusDto(
                GetCurrentTallyBoxCurrentStep(response),
                GetInitialWinAmount(response),
                GetWinAmount(response),
                _miltiplayerValues,
                coinsDto,
                bonusGameState
            );
            // Updated only after the DTO is built, because GetAnimationCoinState must still see
            // the faces from before this click.
            _prevResponseCoinsData = GetCoinsData(response);
            return dto;
        }

        protected override BonusDtoBase CreateFinishDto(CommonResponse response,
            BonusGameState bonusGameState)
        {
            // The last TallyBoxCoinsCount entry; when its index equals _lastBonusStep, the final
            // box has been reached.
            var currentTallyBoxValue = GetCurrentTallyBoxCurrentValues(response);
            // getWinState keeps its default of true, so passing getLoseState alone still leaves
            // stay coins at win_*. Only reaching the last step triggers the override to
            // disappear_head or disappear_tail. The previous box slot receives the penultimate
            // box.
            var coinsDto =  new TallyBoxBonusCoinsDto(GetStayCoinsSatesData(response, true, currentTallyBoxValue.Step == _lastBonusStep),
                GetLosesCoinsSatesData(response), GetCurrentTallyBoxCurrentCoinValue(response), GetTallyBoxCoints(response),
                                                null, GetPrevouseTallyBoxValues(response));

            // Unlike the click path, this path does not update _prevResponseCoinsData.
            return new TallyBoxBonusDto(
                GetCurrentTallyBoxCurrentStep(response),
                GetInitialWinAmount(response),
                GetWinAmount(response),
                _miltiplayerValues,
                coinsDto,
                bonusGameState
            );
        }

        #region Helpers

        private TallyBoxBonusDto GetStartDto(CommonResponse response,
            BonusGameState bonusGameState)
        {
            // Multipliers must be stored before the DTO constructor reads the field.
            StoreMultiplayersValues(response);
            // Start is the only path that also sends initial_heads or initial_tails states for the
            // coins.
            var coinsDto = new TallyBoxBonusCoinsDto(
                GetStayCoinsSatesData(response), 
                GetLosesCoinsSatesData(response), 
                GetCurrentTallyBoxCurrentCoinValue(response), 
                GetTallyBoxCoints(response),
                GetInitialCoinsSates(response),
                null
                );

            var dto = new TallyBoxBonusDto(
                GetCurrentTallyBoxCurrentStep(response),
                GetInitialWinAmount(response),
                GetWinAmount(response),
                _miltiplayerValues,
                coinsDto,
                bonusGameState
            );
            return dto;
        }

        private static TallyBoxBonusTallyBoxValue GetCurrentTallyBoxCurrentValues(CommonResponse response)
        {
            if (response.additionalValues.ContainsKey("TallyBoxCoinsCount"))
            {
                var taillyBoxCointsList = (Dictionary<string, object>)response.additionalValues["TallyBoxCoinsCount"];
                if (taillyBoxCointsList.Count == 0) return new TallyBoxBonusTallyBoxValue(0, string.Empty, string.Empty);
                // The last entry in the dictionary's enumeration order becomes the current box,
                // and a missing or empty map gives index 0 with empty strings. Every entry goes
                // through Convert.ToInt32, so one non-numeric key or value throws here instead of
                // being skipped.
                var firstTaillyBoxValue = taillyBoxCointsList.Select(CreateFuFuBonusTaillyBoxValue).Last();
                return firstTaillyBoxValue;
            }
            else
            {
                return new TallyBoxBonusTallyBoxValue(0, string.Empty, string.Empty);
            }
        }

        private static List<TallyBoxBonusCoinState> GetRestoringCoinsData(CommonResponse response)
        {
            var result = new List<TallyBoxBonusCoinState>();

            if (!response.additionalValues.ContainsKey("FuFuCoins"))
            {
                return result;
            }

            var rawData = (Dictionary<string, object>) response.additionalValues["FuFuCoins"];

            // Restore maps face 0 to win_head and any other code to win_tail, and puts that string
            // in the first constructor slot with an empty second slot, unlike
            // GetInitialCoinsSates. Keys and values are converted directly, so one non-numeric
            // entry throws.
            var coinsState = rawData.Select(kv => new TallyBoxBonusCoinState(GetRestoringCoinState(global::System.Convert.ToInt32(kv.Value)), string.Empty, global::System.Convert.ToInt32(kv.Key)))
                .ToList();
            return coinsState;
        }

        private static string GetRestoringCoinState(int state)
        {
            return state == 0 ? "win_head" : "win_tail";
        }

        private static TallyBoxBonusTallyBoxValue CreateFuFuBonusTaillyBoxValue(KeyValuePair<string, object> kvp)
        {
            var tmp = global::System.Convert.ToInt32(kvp.Value);
            // Zero coins show as an empty label with state dark; 3 coins give label "3" with state
            // bright.
            var value = tmp == 0 ? string.Empty : tmp.ToString();
            return new TallyBoxBonusTallyBoxValue(global::System.Convert.ToInt32(kvp.Key), value, GetTallyBoxState(tmp));
        }

        private static List<TallyBoxBonusRestoringTallyBoxValue> GetRestoredTallyBoxData(CommonResponse response)
        {
            var result = new List<TallyBoxBonusRestoringTallyBoxValue>();

            if (response.additionalValues.ContainsKey("TallyBoxCoinsCount"))
            {
                var rawData = (Dictionary<string, object>)response.additionalValues["TallyBoxCoinsCount"];
                result = rawData.Select(CreateFuFuBonusRestoringTailBoxValue).ToList();
                // One extra animation/default box with count 0 is appended after the last index.
                // Keys "1" and "2" add index 3, and an empty map adds index 0.
                var lastElement = result.Count > 0 ? result.Last().TaillyBoxIndex : 0;
                result.Add(rawData.Count > 0
                    ? new TallyBoxBonusRestoringTallyBoxValue("animation", "default", lastElement + 1, 0)
                    : new TallyBoxBonusRestoringTallyBoxValue("animation", "default", lastElement, 0));
            }

            return result;
        }

        private static TallyBoxBonusRestoringTallyBoxValue CreateFuFuBonusRestoringTailBoxValue(KeyValuePair<string, object> kvp)
        {
            var tmp = global::System.Convert.ToInt32(kvp.Value);
            var animationValue = "dark";
            // Boxes holding coins restore as bright_static and empty ones as dark, both in static
            // mode.
            if (tmp > 0) animationValue = "bright_static";
            return new TallyBoxBonusRestoringTallyBoxValue(animationValue, "static", global::System.Convert.ToInt32(kvp.Key), tmp);
        }

        
        private static Dictionary<int, int> GetCoinsData(CommonResponse response)
        {
            var result = new Dictionary<int, int>();

            if (!response.additionalValues.ContainsKey("FuFuCoins"))
            {
                return result;
            }

            var rawData = (Dictionary<string, object>)response.additionalValues["FuFuCoins"];

            // Throws on a non-numeric key or value, and on two keys that parse to the same number,
            // such as "1" and "01".
            return rawData.ToDictionary(kvp => global::System.Convert.ToInt32(kvp.Key), kvp1 => global::System.Convert.ToInt32(kvp1.Value));
        }

        private static int GetCurrentTallyBoxCurrentStep(CommonResponse response)
        {
            if (!response.additionalValues.ContainsKey("TallyBoxCurrentStep"))
            {
                return 0;
            }

            var rawData = response.additionalValues["TallyBoxCurrentStep"].ToString();

            int value;
            // A missing or unparsable step reads as 0.
            return TryParseInt(rawData, out value) ? value : 0;
        }

        private static double GetWinAmount(CommonResponse response)
        {
            return response.totalWin;
        }

        private static Dictionary<int, int> GetTallyBoxCoints(CommonResponse response)
        {
            var result = new Dictionary<int, int>();

            if (!response.additionalValues.ContainsKey("TallyBoxCoinsCount"))
            {
                return result;
            }

            var rawData = (Dictionary<string, object>)response.additionalValues["TallyBoxCoinsCount"];

            foreach (var kvp in rawData)
            {
                int key;
                int value;
                // Entries whose key or value fails TryParseInt are skipped. Keys that parse to the
                // same number make Add throw.
                if (TryParseInt(kvp.Key, out key) && TryParseInt(kvp.Value.ToString(), out value))
                {
                    result.Add(key, value);
                }
            }

            return result;
        }

        private static TallyBoxBonusTallyBoxValue GetCurrentTallyBoxCurrentCoinValue(CommonResponse response)
        {
            if (!response.additionalValues.ContainsKey("TallyBoxCoinsCount"))
            {
                return new TallyBoxBonusTallyBoxValue(0, "", "");
            }

            var rawData = (Dictionary<string, object>)response.additionalValues["TallyBoxCoinsCount"];
            
            if (rawData.Count == 0) return new TallyBoxBonusTallyBoxValue(0, "", "");
            
            // Same last-entry rule as GetCurrentTallyBoxCurrentValues, but an unparsable key or
            // value falls back to index 0 with empty strings instead of throwing.
            var lastRawValue = rawData.Last();

            int index;
            int value;
            if (TryParseInt(lastRawValue.Key, out index) && TryParseInt(lastRawValue.Value.ToString(), out value))
            {
                var valueString = value == 0 ? string.Empty : value.ToString();
                return new TallyBoxBonusTallyBoxValue(index, valueString, GetTallyBoxState(value));
            }

            return new TallyBoxBonusTallyBoxValue(0, "", "");
        }

        private TallyBoxBonusTallyBoxValue GetPrevouseTallyBoxValues(CommonResponse response)
        {
            if (!response.additionalValues.ContainsKey("TallyBoxCoinsCount"))
            {
                return new TallyBoxBonusTallyBoxValue(0, "", "");
            }

            var rawData = (Dictionary<string, object>)response.additionalValues["TallyBoxCoinsCount"];

            // With lastBonusStep 5 this reads key "4". A value of 3 gives (4, "3", "bright"),
            // while a missing or unparsable entry gives index 0 with empty strings.
            if (!rawData.ContainsKey(_penultimateTallyTextBoxKey))
            {
                return new TallyBoxBonusTallyBoxValue(0, "", "");
            }

            int value;
            if (TryParseInt(rawData[_penultimateTallyTextBoxKey].ToString(), out value))
            {
                var valueString = value == 0 ? string.Empty : value.ToString();
                return new TallyBoxBonusTallyBoxValue(_penultimateTallyTextBoxIndex, valueString, GetTallyBoxState(value));
            }

            return new TallyBoxBonusTallyBoxValue(0, "", "");
        }

        private static double GetInitialWinAmount(CommonResponse response)
        {
            var result = 0.0;
            if (response.additionalValues.ContainsKey("BetAmount"))
            {
                // double.TryParse uses the current culture and leaves result at 0 when parsing
                // fails, so a missing or bad BetAmount yields 0.
                double.TryParse(response.additionalValues["BetAmount"].ToString(), out result);
            }

            return result;
        }

        private static string GetTallyBoxState(int coins)
        {
            return coins == 0 ? "dark" : "bright";
        }

        private static List<TallyBoxBonusCoinState> GetInitialCoinsSates(CommonResponse response)
        {
            var result = new List<TallyBoxBonusCoinState>();

            if (!response.additionalValues.ContainsKey("FuFuCoins"))
            {
                return result;
            }

            var rawData = (Dictionary<string, object>)response.additionalValues["FuFuCoins"];

            foreach (var kvp in rawData)
            {
                int key;
                int value;
                if (TryParseInt(kvp.Key, out key) && TryParseInt(kvp.Value.ToString(), out value))
                {
                    // Initial coins pair a plain head or tail state with initial_heads or
                    // initial_tails.
                    var winState = GetCoinState(value, false, false);
                    var animationState = GetCoinInitialState(value);
                    result.Add(new TallyBoxBonusCoinState(animationState, winState, key));
                }
            }
            return result;
        }

        private List<TallyBoxBonusCoinState> GetStayCoinsSatesData(CommonResponse response, bool getLoseState = false, bool getLastStepSecondState = false, bool getWinState = true)
        {
            if (!response.additionalValues.ContainsKey("FuFuCoins"))
            {
                return new List<TallyBoxBonusCoinState>();
            }

            var rawData = (Dictionary<string, object>)response.additionalValues["FuFuCoins"];

            return GetCoinsSatesData(rawData, getLoseState, getLastStepSecondState, getWinState);
        }

        private List<TallyBoxBonusCoinState> GetCoinsSatesData(Dictionary<string, object> rawData, bool getLoseState = false, bool getLastStepSecondState = false, bool getWinState = true)
        {
            var result = new List<TallyBoxBonusCoinState>();
            foreach (var kvp in rawData)
            {
                int key;
                int value;
                // getLastStepSecondState overrides whatever getWinState and getLoseState chose,
                // forcing disappear_head or disappear_tail.
                if (TryParseInt(kvp.Key, out key) && TryParseInt(kvp.Value.ToString(), out value))
                {
                    var animationState = GetAnimationCoinState(value, key);
                    var winState = GetCoinState(value, getWinState, getLoseState);
                    if (getLastStepSecondState)
                    {
                        winState = GetCoinState(value, false, true);
                    }

                    result.Add(new TallyBoxBonusCoinState(animationState, winState, key));
                }
            }
            return result;
        }
        
        private List<TallyBoxBonusCoinState> GetLosesCoinsSatesData(CommonResponse response)
        {
            if (!response.additionalValues.ContainsKey("NotWinFuFuCoins"))
            {
                return new List<TallyBoxBonusCoinState>();
            }
            var rawData = (Dictionary<string, object>)response.additionalValues["NotWinFuFuCoins"];
            // Coins in NotWinFuFuCoins always get disappear_head or disappear_tail. They still get
            // a flip animation from their previous face, so their indexes must also appear in the
            // previous FuFuCoins.
            return GetCoinsSatesData(rawData, true, false, false);
        }

        private string GetAnimationCoinState(int state, int coinIndex)
        {
            // The indexer throws KeyNotFoundException if the coin was missing from the previous
            // response's FuFuCoins. Codes other than 0 or 1 on either side leave the result empty;
            // for example, previous 0 and current 1 gives animl_tails_heads.
            var initialState = _prevResponseCoinsData[coinIndex];

            var result = string.Empty;
            if (initialState == 0 && state == 1)
                result = "animl_tails_heads";
            else if (initialState == 0 && state == 0)
                result = "animl_heads_heads";
            if (initialState == 1 && state == 1)
                result = "animl_tails";
            else if (initialState == 1 && state == 0)
                result = "animl_heads";

            return result;
        }

        private static string GetCoinState(int state, bool getWinState, bool getLoseState)
        {
            // getWinState takes precedence over getLoseState, and with both false the plain head
            // or tail is returned.
            if (getWinState) return state == 0 ? "win_head" : "win_tail";
            if (getLoseState) return state == 0 ? "disappear_head" : "disappear_tail";
            return state == 0 ? "head" : "tail";
        }

        private static string GetCoinInitialState(int state)
        {
            return state == 0 ? "initial_heads" : "initial_tails";
        }

        private void StoreMultiplayersValues(CommonResponse response)
        {
            // Reset first, so a response without TallyBoxMultipliers leaves an empty map rather
            // than the previous one.
            _miltiplayerValues = new Dictionary<int, int>();

            if (response.additionalValues.ContainsKey("TallyBoxMultipliers"))
            {
                var rawData = (Dictionary<string, object>) response.additionalValues["TallyBoxMultipliers"];
                _miltiplayerValues = GetMultiplayersValues(rawData);
            }
        }

        private static Dictionary<int, int> GetMultiplayersValues(Dictionary<string, object> rawData)
        {
            var result = new Dictionary<int, int>();
            foreach (var kvp in rawData)
            {
                int key;
                int value;
                if (TryParseInt(kvp.Key, out key) && TryParseInt(kvp.Value.ToString(), out value))
                {
                    result.Add(key, value);
                }
            }
            return result;
        }

        private static bool TryParseInt(string value, out int result)
        {
            result = 0;
            try
            {
                // Convert.ToInt32 returns 0 for a null string and uses the current culture. "abc"
                // raises FormatException and "3000000000" raises OverflowException; either makes
                // this return false with result 0.
                result = global::System.Convert.ToInt32(value);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        #endregion
    }
}
