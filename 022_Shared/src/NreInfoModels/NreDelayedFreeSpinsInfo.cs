/*
 * Carries a free-spin mode id, a count and an initial free-spin win amount.
 */
namespace BRITEVEX.GameNRE.Model {
	public class NreDelayedFreeSpinsInfo
    {
        public int freeSpinModeId;
        public int freeSpinCount;
        public double initialFreeSpinWinAmount;
    }
}
