/*
 * Three promo win tiers for the bet selector: bronze 0, silver 1 and gold 2.
 */
using Evtero;

namespace BRITEVEX.Machines.Slots.Components.Promotions.BetSelector
{
	public enum BetSelectorPromoWinType
	{
		PromoBronze,
		PromoSilver,
		PromoGold,
	}
}
