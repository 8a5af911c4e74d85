/*
 * Customizes the inherited slot component list for one game inside a Configure override. Three
 * Append calls add components, three Replace calls pair a base type with a game-specific
 * substitute, and one Remove call drops the default free-spin start popup.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Game254;

namespace BRITEVEX.Machines.Slots.Info
{
	internal class SlotComponents254 : DefaultSlotComponents
	{
		public SlotComponents254(ComponentFactory controllerContext) : base(controllerContext)
		{
		}

		protected override void Configure()
		{
			Append(typeof(LineButtonsComponent));
			Append(typeof(StartSlotPopupComponent));
			Append(typeof(FreeSpinsRegularSoundComponent));
			Replace(typeof(ActionPlanBuilderComponent), typeof(BonusBlinkActionBlanBuilderComponent));
			Replace(typeof(IconModelComponent), typeof(SpaceFortuneIconModelComponent));
			Replace(typeof(GameStateMachineComponent), typeof(GiftFreeSpinStateMachineComponent));
			Remove(typeof(DefaultStartFreespinPopupComponent));
		}
	}
}
