/*
 * Holds a from and to pair of double values and has no logic.
 */
namespace BRITEVEX.GameNRE.Model {
	public class NrePrizePoolReset
    {
        public double from;
        public double to;
    }
}
