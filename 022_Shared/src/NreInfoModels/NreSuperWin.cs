/*
 * Holds a super win value and whether a payment page was triggered.
 */
namespace BRITEVEX.GameNRE.Model {
	public class NreSuperWin
    {
        public bool isPaymentPageTriggered;
        public double superWinValue;
    }
}
