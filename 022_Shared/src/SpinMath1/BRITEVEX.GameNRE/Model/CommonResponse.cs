/*
 * Bonus-game response model that converts implicitly to and from the shared API CommonResponse
 * through a Newtonsoft JSON round trip, so only members whose JSON names match carry over, and the
 * rest keep their defaults. Besides many plain bonus fields, it nests earlier steps in
 * bonus_step_history and keeps loosely typed extras in additionalValues, which
 * GetAdditionalValuesOrEmpty reads as typed arrays.
 */
using System.Collections.Generic;
using BRITEVEX.GameNRE.Model.Converters;
using Newtonsoft.Json;

namespace BRITEVEX.GameNRE.Model
{
    public class CommonResponse
    {
        /// <summary>
        /// Null maps to null; otherwise the shared object is serialized and read back as a fresh
        /// instance of this type.
        /// </summary>
        public static implicit operator CommonResponse(BRITEVEX.Shared.API.Model.GameNRE.CommonResponse response)
        {
            return response == null ? null : JsonConvert.DeserializeObject<CommonResponse>(JsonConvert.SerializeObject(response));
        }

        /// <summary>
        /// The same round trip in the other direction, where null again yields null.
        /// </summary>
        public static implicit operator BRITEVEX.Shared.API.Model.GameNRE.CommonResponse(CommonResponse response)
        {
            return response == null ? null : JsonConvert.DeserializeObject<BRITEVEX.Shared.API.Model.GameNRE.CommonResponse>(JsonConvert.SerializeObject(response));
        }

        public bool IsOld;
        public string bonusState;
        public int bonusStateInt;

        public int bonusUniqueId;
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
        public long[] icons;
        public int bonusFinishType;
        public int jackpot;
        public int bonusLevel;

        public bool replayBonusAvailable;

        public long[] values;
        public int[] wilds;

        public object[] additionalIcons;

        [JsonConverter(typeof(DictionaryConverter))]
        public object[] zIcons;
        [JsonConverter(typeof(DictionaryConverter))]
        public Dictionary<string, object> additionalValues;

        public int[] userChoices;

        /// <summary>
        /// Earlier steps are stored as nested CommonResponse objects, and each entry can carry its
        /// own history in turn.
        /// </summary>
        public CommonResponse[] bonus_step_history;
        public long[][] savedDataByLevels;

        public string winType;
        public int winningSet;
        public int[] winTypes;

        public string addInfo;

        public int bonusWinType;
        public string bonusType;

        public BonusPrize[] bonusPrizes;
        
        public NreFeaturesTrigger[] FeatureMessages;
        public NreFeatureState[] FeatureStates;
        public NreShareToken[] sharedTokens;
        
        public BonusItemsInfo bonusItemInfo;

        /// <summary>
        /// Each Has check is false for both null and empty; for example, an empty userChoices array
        /// returns false just as a missing one does.
        /// </summary>
        public bool HasUserChoises() => userChoices != null && userChoices.Length > 0;
        public bool HasValues() => values != null && values.Length > 0;
        public bool HasAdditionalValues() => additionalValues != null && additionalValues.Count > 0;

        /// <summary>
        /// Returns a new empty array when the dictionary is null, the key is absent, or the value
        /// is not an object[] (array covariance lets a string[] pass). Otherwise Convert.ChangeType
        /// converts each element, so {1L, 2L} with T int gives {1, 2}, and an element that cannot
        /// convert throws instead of being skipped.
        /// </summary>
        public T[] GetAdditionalValuesOrEmpty<T>(string key)
        {
            object value;
            if (additionalValues == null || !additionalValues.TryGetValue(key, out value) || !(value is object[] items))
                return new T[0];
            return System.Array.ConvertAll(items, v => (T)System.Convert.ChangeType(v, typeof(T)));
        }
    }
}
