namespace BRITEVEX.Shared.RateUs
{
	public enum FeatureIds
	{
		// value chosen: no file of the sources gives it
		RateUs = 1,
	}
}
