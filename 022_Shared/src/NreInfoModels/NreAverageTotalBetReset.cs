/*
 * Pairs an integer spin count with a double total-bets amount.
 */
namespace BRITEVEX.GameNRE.Model {
	public class NreAverageTotalBetReset
    {
        public int spinsAmount;
        public double totalBetsAmount;
    }
}
