/*
 * Adjusts the default slot component set. It removes the default start-free-spins popup and the
 * gift popups, and swaps in the regular-wild builder. It also swaps in the Arabian tales icon
 * model and state machine and the separate-anticipation activator, then adds regular free-spin
 * sounds and line buttons.
 */
using ReelsEngine;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Game30;

namespace BRITEVEX.Machines.Slots.Info
{
	internal class SlotComponents30 : DefaultSlotComponents
	{
		public SlotComponents30(ComponentFactory controllerContext) : base(controllerContext)
		{
			// These edits run in the constructor body, after the base constructor has finished.
			// They do not run in a Configure override.
			Remove(typeof(DefaultStartFreespinPopupComponent));
			Remove(typeof(GiftPopupsComponent));
			Replace(typeof(ActionPlanBuilderComponent), typeof(RegularWildActionPlanBuilderComponent));
			Replace(typeof(IconModelComponent), typeof(ArabianTalesIconModelComponent));
			Replace(typeof(AnticipatorActivatorComponent), typeof(SeparateAnticipationIconActivatorComponent));
			Replace(typeof(GameStateMachineComponent), typeof(ArabianTalesGameStateMachineComponent));
			Append(typeof(FreeSpinsRegularSoundComponent));
			Append(typeof(LineButtonsComponent));
		}
	}
}
