/*
 * Overrides Configure for one game by mixing removals, replacements and appends. It removes the
 * bonus animation, free-spin indicator and gift popups. Eight base types, from icon enumerator to
 * end popup, get game variants. Free-spin sounds, a gift-spins popup and a scatter popup are
 * appended.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Games.Game38;
using BRITEVEX.Machines.Slots.Info;

namespace BRITEVEX.Machines.Slots.Info
{
	internal class SlotComponents38 : DefaultSlotComponents
	{
		public SlotComponents38(ComponentFactory controllerContext) : base(controllerContext)
		{
		}

		protected override void Configure()
		{
			// Bonus animation is removed rather than replaced, unlike the regular, free-spin and
			// scatter animations further down.
			Remove(typeof(BonusAnimationComponent));
			Replace(typeof(IconEnumeratorComponent), typeof(SpinUpIconEnumeratorComponent));
			Replace(typeof(RegularSpinAnimationComponent), typeof(SpinUpRegularSpinAnimationComponent));
			Replace(typeof(ActionPlanBuilderComponent), typeof(SpinUpActionPlanBuilderComponent));
			Replace(typeof(GameStateMachineComponent), typeof(SpinUpGameStateMachineComponent));
			Replace(typeof(BalanceComponent), typeof(SpinUpBalanceComponent));
			Remove(typeof(FreeSpinsIndicatorComponent));
			Append(typeof(FreeSpinsRegularSoundComponent));
			Append(typeof(SpinUpFreeSpinsInfiniteSoundComponent));
			// GiftPopupsComponent is removed, and a game-specific gift-spins popup is appended on
			// the next line in its place.
			Remove(typeof(GiftPopupsComponent));
			Append(typeof(SpinUpGiftSpinsPopupComponent));
			Replace(typeof(FreespinAnimationComponent), typeof(SpinUpFreeSpinAnimationComponent));
			Replace(typeof(ScatterAnimationComponent), typeof(SpinUpScatterAnimationComponent));
			Replace(typeof(EndFreespinPopupComponent), typeof(SpinUpEndFreeSpinsPopupComponent));
			Append(typeof(SpinUpScatterPopupComponent));
		}
	}
}
