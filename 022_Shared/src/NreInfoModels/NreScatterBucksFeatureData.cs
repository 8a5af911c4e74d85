/*
 * Wraps an array of per-reel scatter bucks entries.
 */
namespace BRITEVEX.GameNRE.Model {
	public class NreScatterBucksFeatureData
    {
        public NreScatterBucksReelInfos[] scatterBucksReelInfos;
    }
}
