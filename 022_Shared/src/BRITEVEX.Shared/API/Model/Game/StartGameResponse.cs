namespace BRITEVEX.Shared.API.Model.Game
{
    // Ore server's answer to a game start: the last bet, the reels to spin.
    public class StartGameResponse
    {
        public UserBet user_bet;
        public bool is_user_has_bonus;
        public int[][] reels_to_spin;
        public bool replay_bonus_drop;
        public int multiplier;
    }
}
