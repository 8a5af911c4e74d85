/*
 * Carries a respin mode id, a respin count and an initial respin win amount.
 */
namespace BRITEVEX.GameNRE.Model {
	public class NreAppliedRespinsInfo
    {
        public int respinModeId;
        public int respinCount;
        public double initialRespinWinAmount;
    }
}
