/*
 * Maps a reward type string to WinReward.Type, turning null and unknown strings into Invalid so
 * the lookup itself never throws.
 */
using System.Collections.Generic;

namespace BRITEVEX.Shared.Raffles.Model
{
    public static class RaffleWinRewardTypeParser
    {
        /// <summary>
        /// Lookup is case-sensitive under the default comparer: "COINS" gives Coins, while "coins"
        /// gives Invalid.
        /// </summary>
        private static readonly Dictionary<string, WinReward.Type> Map = new Dictionary<string, WinReward.Type>
        {
            {"COINS", WinReward.Type.Coins}
        };


        public static WinReward.Type Parse(string raw)
        {
            if (raw == null)
            {
                return WinReward.Type.Invalid;
            }

            WinReward.Type result;

            if (!Map.TryGetValue(raw, out result))
            {
                return WinReward.Type.Invalid;
            }

            return result;
        }
    }
}
