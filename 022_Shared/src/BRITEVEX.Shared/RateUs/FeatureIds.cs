namespace BRITEVEX.Shared.RateUs
{
	// The feature id the rate-us dialogs report in their game feature dialog events (RateUsAfterBigWinController).
	public enum FeatureIds
	{
		// value chosen: no file of the first commit gives it
		RateUs = 1,
	}
}
