/*
 * One min total bet range, with an integer id and a minimum total bet.
 */
namespace BRITEVEX.GameNRE.Model.NreClientConfig.MinTotalBetGroups
{
    public class NreMinTotalBetRange
    {
        public int id;
        public double minTotalBet;
    }
}
