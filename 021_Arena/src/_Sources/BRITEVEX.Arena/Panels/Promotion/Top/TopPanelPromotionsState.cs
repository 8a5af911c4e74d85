/*
 * Shared, mutable record of which promotion fills each top-panel slot. Xp and loyalty start as
 * NotAvailable, so the share handlers do nothing until a controller sets them.
 */
using BRITEVEX.Promotions.Model;
namespace BRITEVEX.Arena.Panels.Promotion.Top
{
	public class TopPanelPromotionsState
	{
		public GamePromotion PromoPiggy;
		public GamePromotion PromoXp;
		public GamePromotion PromoLoyalty;
		public bool IsBoostMe;

		public TopPanelPromotionsState()
		{
			PromoXp = GamePromotion.NotAvailable;
			PromoLoyalty = GamePromotion.NotAvailable;
			IsBoostMe = false;
		}
	}
}
