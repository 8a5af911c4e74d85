/*
 * Overrides Configure to fit the inherited component list to one game. A free-spin sound component
 * is appended, and seven Replace calls substitute game-specific action plan, anticipator, wild
 * activator, icon model, popup and state machine types.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Games.Game270;

namespace BRITEVEX.Machines.Slots.Info
{
	internal class SlotComponents270 : DefaultSlotComponents
	{
		public SlotComponents270(ComponentFactory controllerContext) : base(controllerContext)
		{
		}

		protected override void Configure()
		{
			Append(typeof(FreeSpinsSoundWithStatesComponent));
			Replace(typeof(ActionPlanBuilderComponent), typeof(MadeOfLuckActionPlanBuilderComponent));
			Replace(typeof(WildActivatorComponent), typeof(RenderTargetWildActivatorComponent));
			Replace(typeof(AnticipatorActivatorComponent), typeof(MadeOfLuckAnticipatorActivatorComponent));
			Replace(typeof(WildActivatorComponent), typeof(MadeOfLuckWildActivatorComponent));
			Replace(typeof(IconModelComponent), typeof(MadeOfLuckIconModelComponent));
			// Here the default free-spin start popup is substituted rather than removed, unlike
			// the games in this document that call Remove on it.
			Replace(typeof(DefaultStartFreespinPopupComponent), typeof(MadeOfLuckLowSoundFreeSpinPopupComponent));
			Replace(typeof(GameStateMachineComponent), typeof(MadeOfLuckGameStateMachineComponent));
		}
	}
}
