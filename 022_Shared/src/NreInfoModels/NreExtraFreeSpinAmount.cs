/*
 * Pairs a board position with an integer value and has no logic.
 */
namespace BRITEVEX.GameNRE.Model {
	public class NreExtraFreeSpinAmount
    {
        public int position;
        public int value;
    }
}
