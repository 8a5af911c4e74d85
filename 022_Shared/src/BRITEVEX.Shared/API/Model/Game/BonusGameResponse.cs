/*
 * Data holder for a bonus game step. zIcons is read through DictionaryConverter into an object
 * array, and bonus_step_history nests further instances of this same type.
 */
using Newtonsoft.Json;

namespace BRITEVEX.Shared.API.Model.Game
{
    public class BonusGameResponse
    {
        public int[] icons;
        public int user_selection;
        public double amount;
        public double level_amount;
        public double win_amount;
        public int bonus_uid;
        public int bonus_state;
        public int bonus_round;
        public int bonus_level;
        public double total_bet;
        public bool replay_bonus;
        public int multiplier;
        public int[] winTypes;
        public string add_info;

        [JsonConverter(typeof(API.Model.GameNRE.Converters.DictionaryConverter))]
        public object[] zIcons;

        public long[] values;

        public BonusGameResponse[] bonus_step_history;
    }
}
