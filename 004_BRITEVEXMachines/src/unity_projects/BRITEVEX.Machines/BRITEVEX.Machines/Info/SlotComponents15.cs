/*
 * Adjusts the default slot component set: it adds line buttons and fading free-spin sounds, and
 * removes the default start-free-spins popup without a replacement.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Common.Bonus;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Slots.Components.Animations;

namespace BRITEVEX.Machines.Slots.Info
{
	internal class SlotComponents15 : DefaultSlotComponents
	{
		public SlotComponents15(ComponentFactory controllerContext) : base(controllerContext) {}

		protected override void Configure()
		{
			Append(typeof(LineButtonsComponent));
			Append(typeof(FreeSpinsFadeRegularSoundComponent));
			// The bonus blink builder, the silent-loop post-bonus blinking animation and the
			// multi-bonus icon model stand in for their defaults. Together they replace the
			// builder, the bonus animation and the icon model.
			Replace(typeof(ActionPlanBuilderComponent), typeof(RefactoredBonusBlinkActionBlanBuilderComponent));
			Replace(typeof(BonusAnimationComponent), typeof(SilentLoopPostBonusBlinkingAnimationComponent));
			Replace(typeof(IconModelComponent), typeof(MultiBonusIconModelComponent));
			Remove(typeof(DefaultStartFreespinPopupComponent));
		}
	}
}
