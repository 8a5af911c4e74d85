/*
 * Extension helpers that read bonus data from a CommonResponse, which arrives in an old or a new
 * format. IsOld selects the format, and GetState and GetWinType dispatch to the matching reader.
 * The additional-value helpers return null or default when a key is absent or its value is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Networking.Providers;
using BRITEVEX.Shared.API.Model.GameNRE;


namespace BRITEVEX.Machines.MiniGames.Infra
{
    public static class ResponseExtensions
    {
        /// <summary>
        /// Expects an object[] and converts each element with Convert.ToInt32: {1L, "2"} gives [1,
        /// 2]. A non-array value becomes null through 'as', and Select then throws
        /// ArgumentNullException.
        /// </summary>
        public static List<int> GetAdditionalValues(this CommonResponse response, string key)
        {

            object value;

            if (response.additionalValues.TryGetValue(key, out value) && value != null)
            {
                return (value as object[]).Select(Convert.ToInt32).ToList();
            }

            return null;
        }

        public static T GetAdditionalValue<T>(this CommonResponse response, string key)
        {

            object value;

            if (response.additionalValues.TryGetValue(key, out value) && value != null)
            {
                // A direct unboxing cast, so the stored type must match T exactly. A boxed long
                // read as int throws InvalidCastException.
                return (T)value;
            }

            return default(T);
        }

        public static BonusState GetState(this CommonResponse response)
        {
            if (!response.IsOld)
            {
                return response.GetStateFromNew();
            }
            else
            {
                return response.GetStateFromOld();
            }
        }

        public static WinType GetWinType(this CommonResponse response)
        {
            if (!response.IsOld)
            {
                return response.GetWinTypeFromNew();
            }
            else
            {
                return response.GetWinTypeFromOld();
            }
        }

        /// <summary>
        /// A non-empty step history means Restored and outranks bonusStateInt. A bonusStateInt of 1
        /// means Closed, and anything else means Open.
        /// </summary>
        public static BonusState GetStateFromOld(this CommonResponse response)
        {
            var result = BonusState.Open;
            if (response.bonus_step_history != null && response.bonus_step_history.Length > 0)
            {
                result = BonusState.Restored;
            }
            else if (response.bonusStateInt == 1)
            {
                result = BonusState.Closed;
            }

            return result;
        }

        public static BonusState GetStateFromNew(this CommonResponse response)
        {
            object oChk;

            // A true IS_BONUS_GAME_RESTORED flag wins. After that, "OPEN" means Open, any other
            // non-empty text means Closed, and missing text means Open.
            if (response.additionalValues != null && response.additionalValues.TryGetValue("IS_BONUS_GAME_RESTORED", out oChk) && ((bool)oChk))
            {
                return BonusState.Restored;
            }
            if (!string.IsNullOrEmpty(response.bonusState))
            {
                return response.bonusState == "OPEN" ? BonusState.Open : BonusState.Closed;
            }
            else
            {
                return BonusState.Open;
            }
        }

        /// <summary>
        /// Both win-type readers use ProviderHelper. The new format passes winType and the old
        /// format passes winTypes.
        /// </summary>
        public static WinType GetWinTypeFromNew(this CommonResponse response)
        {
            return ProviderHelper.GetWinType(response.winType);
        }

        public static WinType GetWinTypeFromOld(this CommonResponse response)
        {
            return ProviderHelper.GetWinType(response.winTypes);
        }
    }
}
