/*
 * Per-reel entry with a reel id, an icon id, multiplier values and multiplier type codes.
 */
namespace BRITEVEX.GameNRE.Model {
	public class NreScatterBucksReelInfos
    {
        public int iconId;
        public double[] multipliers;
        public int[] multipliersTypes;
        public int reelId;
    }
}
