/*
 * Configures game 293 with free-spin truncated icon enumeration and the Dogs action plan builder,
 * which pins sticky icons before free-spin line animations. It also uses StickyWildComponent
 * instead of StickyWildWithPromoComponent and adds the infinite free-spin sound.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Machines.Slots.Components.Promotions.StickyWilds;
using BRITEVEX.Machines.Slots.Games.Game293;

namespace BRITEVEX.Machines.Slots.Info
{
	class SlotComponents293 : DefaultSlotComponents
	{
		public SlotComponents293(ComponentFactory serviceLocator)
			: base(serviceLocator)
		{
		}

		protected override void Configure()
		{
			Replace(typeof(IconEnumeratorComponent), typeof(FreeSpinsTruncatedIconEnumeratorComponent));
			Replace(typeof(ActionPlanBuilderComponent), typeof(DogsActionPlanBuilderComponent));
		    Remove(typeof (StickyWildWithPromoComponent));
		    Append(typeof (StickyWildComponent));
			Append(typeof(FreeSpinsInfiniteSoundComponent));
		}
	}
}
