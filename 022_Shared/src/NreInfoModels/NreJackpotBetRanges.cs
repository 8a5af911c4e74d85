/*
 * A named range bounded by from and to double values.
 */
namespace BRITEVEX.GameNRE.Model {
	public class NreJackpotBetRanges
    {
        public string name;
        public double from;
        public double to;
    }
}
