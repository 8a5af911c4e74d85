/*
 * Adjusts the default slot component set. It adds line buttons and the down-under scatter
 * minigame. The divided icon model and down-under versions of the reel sound model, scatter
 * animation and action plan builder replace the defaults.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Machines.Slots.Games.Game19;

namespace BRITEVEX.Machines.Slots.Info
{
	internal class SlotComponents19 : DefaultSlotComponents
	{
		public SlotComponents19(ComponentFactory controllerContext) : base(controllerContext) {}

		protected override void Configure()
		{
			Append(typeof(LineButtonsComponent));
			Append(typeof(DownUnderScatterMinigameComponent));
			Replace(typeof(IconModelComponent), typeof(DividedIconModelComponent));
			Replace(typeof(ReelSoundModelComponent), typeof(DownUnderSoundModelComponent));
			Replace(typeof(ScatterAnimationComponent), typeof(DownUnderScatterAnimationComponent));
			Replace(typeof(ActionPlanBuilderComponent), typeof(DownUnderActionPlanBuilerComponent));
		}
	}
}
