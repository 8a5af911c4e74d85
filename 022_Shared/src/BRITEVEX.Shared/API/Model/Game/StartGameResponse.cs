namespace BRITEVEX.Shared.API.Model.Game
{
    // Ore server's answer to a game start: the last bet, the game's bets (by id) and lines, the reels to spin, a double-or-nothing game left open.
    public class StartGameResponse
    {
        public UserBet user_bet;
        public System.Collections.Generic.Dictionary<string, BRITEVEX.Shared.Server.Model.Bet> bets_info;
        public int lines_count;
        public bool is_user_has_bonus;
        public int[][] reels_to_spin;
        public bool replay_bonus_drop;
        public int multiplier;
        public DonObject don_object;
    }
}
