namespace BRITEVEX.Shared.API.Model.Game
{
    // As in the first commit's Generated/Requests.cs, which stays out.
    public class DropReplayBonusGameRequest : AuthenticatedRequestBase
    {
        public readonly string cmd = "DISMISS_REPLAY_BONUS";
        public int game_id;
    }
}
