namespace BRITEVEX.Jackpot.Extensions
{
    // A jackpot mini game the server holds for a machine of the lobby (JackpotModelBuilder makes one of each answer).
    public class JackpotMinigameModel
    {
        public int GameId;
        public long MinigameId;
        public string Name;
        public string Version;
        public double TotalBet;
    }
}
