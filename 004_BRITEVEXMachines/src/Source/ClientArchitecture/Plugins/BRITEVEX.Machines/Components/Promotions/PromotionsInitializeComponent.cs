/*
 * A slot component with no behaviour beyond its base class.
 */
namespace BRITEVEX.Machines.Slots.Components.Promotions
{
	public class PromotionsInitializeComponent : SlotComponentBase
	{
		public PromotionsInitializeComponent()
		{
		}
	}
}
