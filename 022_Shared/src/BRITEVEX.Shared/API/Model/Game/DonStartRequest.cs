namespace BRITEVEX.Shared.API.Model.Game
{
    // Double or nothing: start (as in the first commit's Generated/Requests.cs, which stays out).
    internal class DonStartRequest : AuthenticatedRequestBase
    {
        public readonly string cmd = "DON_START";

        public int game_id;
    }
}
