/*
 * A scatter feature: free spins and their multiplier, bet and progressive multipliers, a bonus
 * flag and prizes.
 */
namespace BRITEVEX.GameNRE.Model {
	public class NreScatterFeature
    {
        public int id;
        public int freeSpins;
        public int betMultiplier;
        public int freeSpinsMultiplier;
        public double progressiveMultiplier;
        public bool bonus;
        public NreScatterFeaturePrize[] prizes;
    }
}
