/*
 * Adjusts the default slot component set around a carnival frenzy state machine and scatter
 * minigame. It replaces the bottom panel with the scatter panel, and also replaces the state
 * machine, icon model and scatter animation. It adds LineButtonsWithSameValueOneComponent, the
 * minigame and free-spin sounds with states.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;
using BRITEVEX.Machines.Slots.Games.Game23;

namespace BRITEVEX.Machines.Slots.Info
{
	internal class SlotComponents23 : DefaultSlotComponents
	{
		public SlotComponents23(ComponentFactory controllerContext) : base(controllerContext) {}

		protected override void Configure()
		{
			Append(typeof(LineButtonsWithSameValueOneComponent));
			Replace(typeof(DefaultBottomPanelComponent), typeof(ScatterBottomPanelComponent));
			Replace(typeof(GameStateMachineComponent), typeof(CarnivalFrenzyStateMachineComponent));
			Append(typeof(CarnivalFrenzyScatterMinigameComponent));
			Replace(typeof(IconModelComponent), typeof(DividedIconModelComponent));
			Replace(typeof(ScatterAnimationComponent), typeof(CarnivalFrenzyScatterAnimationComponent));
			Append(typeof(FreeSpinsRegularSoundWithStatesComponent));
		}
	}
}
