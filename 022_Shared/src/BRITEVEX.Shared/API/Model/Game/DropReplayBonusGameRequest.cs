/*
 * Request with command DISMISS_REPLAY_BONUS for one game_id.
 */
namespace BRITEVEX.Shared.API.Model.Game
{
    public class DropReplayBonusGameRequest : AuthenticatedRequestBase
    {
        public readonly string cmd = "DISMISS_REPLAY_BONUS";
        public int game_id;
    }
}
