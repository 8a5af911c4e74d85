namespace BRITEVEX.Shared.API.Model.Game
{
    // Ore server's answer to a spin: the bet it played and whether it forces the in-app store open.
    public class SpinResponse
    {
        public UserBet user_bet;
        public bool app_msg;
    }
}
