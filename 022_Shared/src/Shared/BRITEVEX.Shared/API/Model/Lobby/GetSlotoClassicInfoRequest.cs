/*
 * Request for the classics lobby state, marked by an int field, and the response with unlock
 * counts, a level threshold and two popup flags.
 */
using BRITEVEX.Shared.API.Infra;

namespace BRITEVEX.Shared.API.Model.Lobby
{
    public class GetSlotoClassicInfoRequest : AuthenticatedRequestBase
    {
        public int is_sloto_classics_lobby_request;
        public string userId;

        public readonly string cmd = "GET_SLOTO_CLASSICS_INFO";
    }

    public class GetSlotoClassicInfoResponse
    {
        public bool should_user_see_intro_popup;
        public int machines_to_unlock_each_time;
        public int unlocked_machines_count;
        public int sloto_classics_level_threshold;
        public bool need_to_show_sloto_classics_popup;
    }
}
