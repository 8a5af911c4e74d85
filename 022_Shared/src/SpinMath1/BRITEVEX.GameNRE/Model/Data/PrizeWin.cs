/*
 * One prize win, described only by a win-type string.
 */
namespace BRITEVEX.GameNRE.Model.Data
{
    public class PrizeWin
    {
        public string WinType;
    }
}
