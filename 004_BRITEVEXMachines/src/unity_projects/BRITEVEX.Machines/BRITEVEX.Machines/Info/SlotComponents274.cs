/*
 * Adjusts the default slot component set. It adds regular free-spin sounds and swaps in the
 * regular-wild action plan builder, the additional start-free-spins popup, the
 * pets-of-the-living-dead icon enumerator and the alternating reel sound model.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Game274;

namespace BRITEVEX.Machines.Slots.Info
{
	internal class SlotComponents274 : DefaultSlotComponents
	{
		public SlotComponents274(ComponentFactory controllerContext) : base(controllerContext) {}

		protected override void Configure()
		{
			Append(typeof(FreeSpinsRegularSoundComponent));
			Replace(typeof(ActionPlanBuilderComponent), typeof(RegularWildActionPlanBuilderComponent));
			// The additional popup derives its shown count through CalculateFreeSpinsQuantity.
			Replace(typeof(DefaultStartFreespinPopupComponent), typeof(AdditionalStartFreespinPopupComponent));
			Replace(typeof(IconEnumeratorComponent), typeof(PetsOfTheLivingDeadIconEnumeratorComponent));
			Replace(typeof(ReelSoundModelComponent), typeof(AlternatingReelSoundModelComponent));
		}
	}
}
