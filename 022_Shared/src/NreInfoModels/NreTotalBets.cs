/*
 * Returned by NreGameApi.UpdateTotalBets: available total bets as longs plus a higherMaxBet flag.
 */
namespace BRITEVEX.GameNRE.Model {
	public class NreTotalBets
    {
        public long[] availableTotalBets;
        public bool higherMaxBet;
    }
}
