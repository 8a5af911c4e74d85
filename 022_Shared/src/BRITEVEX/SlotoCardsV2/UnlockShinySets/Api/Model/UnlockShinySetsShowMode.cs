/*
 * Enumerates the two show modes; Standalone is first, so it is the default value.
 */
namespace BRITEVEX.SlotoCardsV2.UnlockShinySets.Api.Model
{
	public enum UnlockShinySetsShowMode
	{
		Standalone,
		AsPartOf
	}
}
