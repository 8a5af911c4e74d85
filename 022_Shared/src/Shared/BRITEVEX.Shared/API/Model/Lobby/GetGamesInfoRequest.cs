/*
 * Request for the lobby's game catalog and the per-game record sent back for it. The record covers
 * versions, resource files, unlock rules by level and tier, maintenance and feature flags, and
 * reward settings.
 */
using BRITEVEX.Shared.API.Infra;

namespace BRITEVEX.Shared.API.Model.Lobby
{
    public class GetGamesInfoRequest : AuthenticatedRequestBase
    {
        public readonly string cmd = "GET_GAMES_INFO";
    }

    public class GameInfoDto
    {
        /// <summary>
        /// Most yes/no values in this record are ints, while is_suported_don, isPluginSupported and
        /// is_gift_allowed are bools, so check each field's type before comparing.
        /// </summary>
        public int is_developer_mode;
        public string game_type_resource_file;
        public int level_type;
        public int default_bet_value_id;
        public int increase_max_bet_grade;
        public string min_app_version;
        public int is_maintenance;
        public int gift_bet_id;
        public bool is_suported_don;
        public int don_id;
        public string icon_version;
        public int room_type;
        public int game_position;
        public int game_engine;
        public int is_upcoming_game;
        public int is_featured;
        public int minimum_required_tier;
        public int is_support_unlock_machine;
        public int old_level_type;
        public string platform;
        public int default_lines_count;
        public int file_size;
        public bool isPluginSupported;
        public int is_rooms_in_lobby_changed;
        public int client_engine;
        public int generic_game_type_id;
        public int game_type_id;
        public string game_version;
        public string game_icon;
        public bool is_gift_allowed;
        /// <summary>
        /// is_upcomming and is_upcoming_game are distinct fields; setting one does not set the
        /// other.
        /// </summary>
        public int is_upcomming;
        public int is_predefined_spins_activated;
        public string game_type_name;
        public int is_open_by_level;
        public string game_desc;
        public int is_open_by_tier;
        public int forced_max_level;
        public int forced_min_level;
        public int pay_to_unlock_status;
        public int don_supported_in_level;
        public double ee_reward_amount;
        public int featured_level;
        public string game_type_config_file;
        /// <summary>
        /// created_ts arrives as a string and is not parsed here.
        /// </summary>
        public string created_ts;
    }
}
