namespace BRITEVEX.GameNRE.Model.Data
{
    // An item of a pick bonus in the server's bonus answer: which view item it is and what it won.
    public class PrizeItem
    {
        public int Id;
        public PrizeWin[] PrizeWins;
    }
}
