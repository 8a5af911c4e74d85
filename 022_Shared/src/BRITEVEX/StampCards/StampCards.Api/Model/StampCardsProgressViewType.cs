/*
 * Enumerates two progress view styles; Regular is first, so it is the default.
 */
namespace BRITEVEX.StampCards.Api
{
	public enum StampCardsProgressViewType
	{
		Regular,
		Facelift
	}
}
