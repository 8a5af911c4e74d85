/*
 * Data holder pairing an array of game features with an update string.
 */
namespace BRITEVEX.GameNRE.Model {
	public class NreGameFeaturesInfo
    {
        public NreGameFeature[] availableGameFeatures;
        public string gameFeaturesUpdate;
    }
}
