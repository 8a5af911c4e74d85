namespace BRITEVEX.GameNRE.Model {
	// The machine's feature list the server sends with a response; gameFeaturesUpdate is the key that changes with it.
	public class NreGameFeaturesInfo
    {
        public NreGameFeature[] availableGameFeatures;
        public string gameFeaturesUpdate;
    }
}
