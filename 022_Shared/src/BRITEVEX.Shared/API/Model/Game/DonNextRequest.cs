namespace BRITEVEX.Shared.API.Model.Game
{
    // Double or nothing: the player's pick (as in the first commit's Generated/Requests.cs, which stays out).
    internal class DonNextRequest : AuthenticatedRequestBase
    {
        public readonly string cmd = "DON_NEXT";

        public int game_id;
        public int don_game_type;
        public int user_select;
    }
}
