/*
 * Prize entry with an integer id and the wins attached to it.
 */
namespace BRITEVEX.GameNRE.Model.Data
{
    public class PrizeItem
    {
        public int Id;
        public PrizeWin[] PrizeWins;
    }
}
