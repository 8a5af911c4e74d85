/*
 * Internal request with command DON_NEXT, sending the game, the type and the user selection.
 */
namespace BRITEVEX.Shared.API.Model.Game
{
    internal class DonNextRequest : AuthenticatedRequestBase
    {
        public readonly string cmd = "DON_NEXT";

        public int game_id;
        public int don_game_type;
        public int user_select;
    }
}
