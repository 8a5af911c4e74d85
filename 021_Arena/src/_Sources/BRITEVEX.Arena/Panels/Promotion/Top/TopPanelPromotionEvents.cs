/*
 * Names the event-bus topic and event that ask the all-promotions controller to redraw its badges.
 */
using BRITEVEX.Promotions.Model;

namespace BRITEVEX.Arena.Panels.Promotion.Top
{
	public class TopPanelPromotionEvents
	{
		public const string Topic = "TopPanelPromotionEvents";
		public const string Update = "TopPanelPromotionEvents.Update";
	}
}
