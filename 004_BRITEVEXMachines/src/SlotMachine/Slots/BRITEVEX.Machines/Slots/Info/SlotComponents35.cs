/*
 * Overrides Configure for one game. It appends line buttons, a game-specific free-spin sound and a
 * scatter minigame component, removes the default free-spin start popup, and swaps icon model,
 * reel sound model, action plan builder, state machine and free-spin indicator for game variants.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Games.Game35;
using BRITEVEX.Machines.Slots.Info;

namespace BRITEVEX.Machines.Slots.Info
{
	internal class SlotComponents35 : DefaultSlotComponents
	{
		public SlotComponents35(ComponentFactory controllerContext) : base(controllerContext)
		{
		}

		protected override void Configure()
		{
			Append(typeof(LineButtonsComponent));
			Append(typeof(SpookySchoolFreeSpinsSoundWithStatesComponent));
			Remove(typeof(DefaultStartFreespinPopupComponent));
			Replace(typeof(IconModelComponent), typeof(SpookySchoolIconModelComponent));
			Replace(typeof(ReelSoundModelComponent), typeof(SpookySchoolSoundModelComponent));
			Replace(typeof(ActionPlanBuilderComponent), typeof(SpookySchoolActionPlanBuilderComponent));
			Replace(typeof(GameStateMachineComponent), typeof(SpookySchoolGameStateMachineComponent));
			Replace(typeof(FreeSpinsIndicatorComponent), typeof(SpookySchoolFreeSpinsIndicatorComponent));
			// The scatter minigame is appended last, after every replacement.
			Append(typeof(SpookySchoolScatterMinigameComponent));
		}
	}
}
