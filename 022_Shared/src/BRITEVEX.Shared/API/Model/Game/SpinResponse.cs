/*
 * Spin reply holding the user's bet and an app_msg flag.
 */
namespace BRITEVEX.Shared.API.Model.Game
{
    public class SpinResponse
    {
        public UserBet user_bet;
        public bool app_msg;
    }
}
