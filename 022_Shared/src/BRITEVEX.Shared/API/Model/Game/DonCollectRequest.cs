namespace BRITEVEX.Shared.API.Model.Game
{
    // Double or nothing: take the winnings (as in the first commit's Generated/Requests.cs, which stays out).
    public class DonCollectRequest : AuthenticatedRequestBase
    {
        public readonly string cmd = "DON_COLLECT";

        public int game_id;
    }
}
