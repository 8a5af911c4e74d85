/*
 * Pairs a position with an integer multiplier value and has no logic.
 */
namespace BRITEVEX.GameNRE.Model {
	public class NreMultiplier
    {
        public int position;
        public int value;
    }
}
