/*
 * Overrides Configure for one game. It appends a line-button variant and an always-stop sound
 * component, replaces the action plan builder, reel sound model and icon model with game variants,
 * and removes the default free-spin start popup.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Games.Game41;

namespace BRITEVEX.Machines.Slots.Info
{
	internal class SlotComponents41 : DefaultSlotComponents
	{
		public SlotComponents41(ComponentFactory controllerContext) : base(controllerContext)
		{
		}

		protected override void Configure()
		{
			Append(typeof(LineButtonsWithSameValueOneComponent));
			Append(typeof(FairyWingsAlwaysStopSoundComponent));
			Replace(typeof(ActionPlanBuilderComponent), typeof(FairyWingsActionPlanBuilderComponent));
			Replace(typeof(ReelSoundModelComponent), typeof(FairyWingsReelSoundModelComponent));
			Replace(typeof(IconModelComponent), typeof(FairyWingsIconModelComponent));
			Remove(typeof(DefaultStartFreespinPopupComponent));
		}
	}
}
