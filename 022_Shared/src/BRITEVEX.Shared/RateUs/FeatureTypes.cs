namespace BRITEVEX.Shared.RateUs
{
	public enum FeatureTypes
	{
		// value chosen: no file of the sources gives it
		Rating = 206,
	}
}
