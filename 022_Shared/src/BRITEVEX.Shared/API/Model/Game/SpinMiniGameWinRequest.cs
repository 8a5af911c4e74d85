/*
 * Request with command GET_SPIN_MINI_GAME_WIN, sending game_id and choose.
 */
namespace BRITEVEX.Shared.API.Model.Game
{
    public class SpinMiniGameWinRequest : AuthenticatedRequestBase
    {
        public readonly string cmd = "GET_SPIN_MINI_GAME_WIN";
        public int game_id;
        public int choose;
    }
}
