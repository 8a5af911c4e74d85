/*
 * Request tagged with command DON_COLLECT for one game_id.
 */
namespace BRITEVEX.Shared.API.Model.Game
{
    public class DonCollectRequest : AuthenticatedRequestBase
    {
        public readonly string cmd = "DON_COLLECT";

        public int game_id;
    }
}
