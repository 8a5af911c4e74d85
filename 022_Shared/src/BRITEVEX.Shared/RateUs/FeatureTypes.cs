namespace BRITEVEX.Shared.RateUs
{
	public enum FeatureTypes
	{
		// value chosen: no file of the first commit gives it
		Rating = 206,
	}
}
