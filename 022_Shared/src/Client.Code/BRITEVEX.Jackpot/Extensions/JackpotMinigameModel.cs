/*
 * Mutable jackpot entry for a lobby game and its mini game, with the total bet.
 */
namespace BRITEVEX.Jackpot.Extensions
{
    public class JackpotMinigameModel
    {
        public int GameId;
        public long MinigameId;
        public string Name;
        public string Version;
        public double TotalBet;
    }
}
