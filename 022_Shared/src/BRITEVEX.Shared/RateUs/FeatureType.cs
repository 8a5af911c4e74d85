namespace BRITEVEX.Shared.RateUs
{
	// The feature a rate-us dialog's events name (RateUsAfterBigWinPopup); the same id as the controller's FeatureIds.
	public enum FeatureType
	{
		RateUs = FeatureIds.RateUs,
	}
}
