namespace BRITEVEX.Shared.API.Model.Game
{
    // As in the first commit's Generated/Requests.cs, which stays out.
    public class SpinMiniGameWinRequest : AuthenticatedRequestBase
    {
        public readonly string cmd = "GET_SPIN_MINI_GAME_WIN";
        public int game_id;
        public int choose;
    }
}
