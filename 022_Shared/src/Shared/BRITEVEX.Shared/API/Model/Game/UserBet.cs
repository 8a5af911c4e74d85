/*
 * Plain data classes for one bet result. UserBet holds counters, balances and flags for free, gift
 * and bonus spins, plus the reel view. WinLine describes one paying line with its amount, flags
 * and icon list. The nullable fields can stay unset when the value is absent.
 */
using Newtonsoft.Json;
using BRITEVEX.Shared.API.Model.GameNRE.Converters;
using BRITEVEX.Shared.Server.Model;
using System.Collections.Generic;

namespace BRITEVEX.Shared.API.Model.Game
{
    public class UserBet
    {
        public Bet bet;

        public int bonus_number;
        public int current_free_spin;
        public double don_balance;
        public double free_spins_amount;
        public double gift_spins_ammount;
        public int giftfree_spins;
        public int? pure_giftfree_spins;
        public bool? is_gift_spin;
        public bool is_bonus;
        public bool isMiniBonus;
        public bool is_scatter;
        public int lines_count;
        public int total_free_spins;
        public int total_giftfree_spins;
        public int total_multiplier_free_spins;
        public double win_amount;
        public double? xp_multiplier;
        public double piggyBankBalance;
        public int user_choose;
        public int multiplier;
        public Dictionary<int, int[]> view_reels;
        public ScoreInfo score_info;
        public int[] winTypes;
        public double[] scatter_pays_prizes;
        /// <summary>
        /// WinLine entries are keyed by int, separately from each line's own line_id field.
        /// </summary>
        public Dictionary<int, WinLine> win_lines;

        /// <summary>
        /// Free-form per-game values go through DictionaryConverter rather than the default
        /// dictionary handling.
        /// </summary>
        [JsonConverter(typeof(DictionaryConverter))]
        public Dictionary<string, object> specificGameParameters;
    }

    public class WinLine
    {
        public double amount;
        public bool is_bonus;
        public bool is_scatter;
        public bool is_wild_playing;
        public int line_id;

        public int[] icons;
    }
}
