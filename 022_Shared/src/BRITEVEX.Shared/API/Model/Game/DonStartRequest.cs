/*
 * Internal request with command DON_START for one game_id.
 */
namespace BRITEVEX.Shared.API.Model.Game
{
    internal class DonStartRequest : AuthenticatedRequestBase
    {
        public readonly string cmd = "DON_START";

        public int game_id;
    }
}
