namespace BRITEVEX.Shared.RateUs
{
	// The feature type the rate-us dialogs report in their game feature dialog events (RateUsAfterBigWinController).
	public enum FeatureTypes
	{
		// value chosen: no file of the first commit gives it (next after GameFeatureTypes' ids, so the two don't meet)
		Rating = 206,
	}
}
