/*
 * Game start reply: the bet, bet info keyed by string, the line count, reels as a jagged int
 * array, bonus flags, a multiplier and a DonObject.
 */
namespace BRITEVEX.Shared.API.Model.Game
{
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
