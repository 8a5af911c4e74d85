/*
 * Exposes the RateUs feature id as a typed enum value, reusing the numeric value of
 * FeatureIds.RateUs.
 */
namespace BRITEVEX.Shared.RateUs
{
	public enum FeatureType
	{
		RateUs = FeatureIds.RateUs,
	}
}
