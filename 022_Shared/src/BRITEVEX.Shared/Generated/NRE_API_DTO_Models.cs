/*
 * Plain data holders that Newtonsoft.Json fills from game server responses. Their public fields
 * are matched to JSON keys by name, so renaming a field changes which key it reads. CommonResponse
 * is the broad bonus-and-spin payload and can nest copies of itself. The smaller Nre classes each
 * hold one feature's values.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using BRITEVEX.Shared.API.Model.GameNRE.Converters;

namespace BRITEVEX.Shared.API.Model.GameNRE
{
    public class CommonResponse
    {
        public bool IsOld;

        public string bonusState;

        public int bonusStateInt;

        public long bonusUniqueId;

        public int userSelection;

        public int bonusMaxLevel;

        public int bonusRound;

        public double amount;

        public int failsCount;

        public double levelAmount;

        public double totalbet;

        public double totalWin;

        public int multiplayer;

        public double bonusWinSum;

        public int[] icons;

        public int bonusFinishType;

        public int jackpot;

        public int bonusLevel;

        public bool replayBonusAvailable;

        public int[] values;

        public int[] wilds;

        public object[] additionalIcons;

        /// <summary>
        /// Both this array and the dictionary below are read through DictionaryConverter instead of
        /// Newtonsoft's default handling, so their declared types must stay in step with what that
        /// converter returns.
        /// </summary>
        [JsonConverter(typeof(DictionaryConverter))]
        public object[] zIcons;

        [JsonConverter(typeof(DictionaryConverter))]
        public Dictionary<string, object> additionalValues;

        public int[] userChoices;

        /// <summary>
        /// Recursive: each history entry is itself a CommonResponse, so one step can carry its own
        /// bonus_step_history, to any depth the server sends.
        /// </summary>
        public CommonResponse[] bonus_step_history;

        /// <summary>
        /// Jagged array, so the rows may differ in length.
        /// </summary>
        public int[][] savedDataByLevels;

        public string winType;

        public int winningSet;

        public int[] winTypes;

        public string addInfo;
    }

    public class NreScatterBucksFeatureData
    {
        public NreScatterBucksReelInfos[] scatterBucksReelInfos;
    }

    public class NreScatterBucksReelInfos
    {
        public int iconId;

        /// <summary>
        /// One multiplier list per reel entry, tied to iconId and reelId above.
        /// </summary>
        public double[] multipliers;

        public int reelId;
    }

    public class NreScatterFeature
    {
        public int id;

        public int freeSpins;

        public int betMultiplier;

        public int freeSpinsMultiplier;

        public double progressiveMultiplier;

        public bool bonus;
    }

    public class NreSpinRewards
    {
        public double rewardCointAmount;

        public int maxBetValue;

        public int maxMegaBonus;

        public int specialBonusAmount;

        public double trSocialPointsForLevelUp;
    }

    public class NreSuperStacks
    {
        public int leadIconId;

        public int multiplier;

        public int[] positions;
    }

    public class NreWildIconInfo
    {
        public int wildIconQuantity;

        public int[] wildIds;

        public int[] wildDrawsPerCard;
    }
}
