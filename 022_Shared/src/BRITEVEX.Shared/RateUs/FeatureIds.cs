namespace BRITEVEX.Shared.RateUs
{
	public enum FeatureIds
	{
		// value chosen: no file of the first commit gives it
		RateUs = 1,
	}
}
