/*
 * Adjusts the default slot component set. It adds free-spin sounds with states and a
 * minimum-bet-on-start component.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Games.Game301;

namespace BRITEVEX.Machines.Slots.Info
{
	internal class SlotComponents301 : DefaultSlotComponents
	{
		public SlotComponents301(ComponentFactory controllerContext) : base(controllerContext) {}

		protected override void Configure()
		{
			Append(typeof(FreeSpinsSoundWithStatesComponent));
			// The divided icon model, an icon enumerator whose free-spin reels come from config,
			// the additional low-sound popup and the Nashville builder replace their defaults.
			Replace(typeof(IconModelComponent), typeof(DividedIconModelComponent));
			Replace(typeof(IconEnumeratorComponent), typeof(FreeSpinsFromConfigIconEnumeratorComponent));
			Replace(typeof(DefaultStartFreespinPopupComponent), typeof(AdditionalLowSoundFreeSpinsPopupComponent));
			Replace(typeof(ActionPlanBuilderComponent), typeof(NashvilleHightsActionPlanBuilderComponent));
			Append(typeof(OnStartMinBetComponent));
		}
	}
}
