/*
 * Adjusts the inherited component list for one game: it appends line-button and sound components,
 * removes the default free-spin popup and substitutes two game-specific types.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Games.Game27;

namespace BRITEVEX.Machines.Slots.Info
{
	internal class SlotComponent27 : DefaultSlotComponents
	{
		public SlotComponent27(ComponentFactory controllerContext) : base(controllerContext)
		{
			// The calls sit in the constructor body, which C# runs only after
			// base(controllerContext) has returned.
			Append(typeof(LineButtonsWithSameValueOneComponent));
			Remove(typeof(DefaultStartFreespinPopupComponent));
			Append(typeof(FreeSpinsRegularSoundComponent));
			Replace(typeof(ActionPlanBuilderComponent), typeof(WackyWeedsActionPlanBuilerComponent));
			Replace(typeof(AnticipatorActivatorComponent), typeof(WackyWeedsAnticipatorActivatorComponent));
		}
	}
}
