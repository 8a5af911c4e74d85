/*
 * Adjusts the default slot component set for the gator treasure components. It adds the firefly
 * component and free-spin sounds with states.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Game284.Animations;
using BRITEVEX.Machines.Slots.Components.Sounds;
using BRITEVEX.Machines.Slots.Games.Game284;


namespace BRITEVEX.Machines.Slots.Info
{
	internal class SlotComponents284 : DefaultSlotComponents
	{
		public SlotComponents284(ComponentFactory controllerContext) : base(controllerContext) {}

		protected override void Configure()
		{
			Append(typeof(GatorTreasureFireflyComponent));
			Append(typeof(FreeSpinsSoundWithStatesComponent));
			// The default popup gives way to the additional variant, whose count comes from
			// CalculateFreeSpinsQuantity.
			Replace(typeof(DefaultStartFreespinPopupComponent), typeof(AdditionalStartFreespinPopupComponent));
			// The free-spin, regular-spin and bonus animations are all swapped for gator treasure
			// versions. The multi-bonus icon model, the NSounds reel sound model and the gator
			// icon render object replace their defaults.
			Replace(typeof(FreespinAnimationComponent), typeof(GatorTreasureFreespinAnimationComponent));
			Replace(typeof(RegularSpinAnimationComponent), typeof(GatorTreasureRegularSpinAnimationComponent));		
			Replace(typeof(BonusAnimationComponent), typeof(GatorTreasureBonusAnimationComponent));
			Replace(typeof(IconModelComponent), typeof(MultiBonusIconModelComponent));
			Replace(typeof(ReelSoundModelComponent), typeof(NSoundsReelSoundModelComponent));
			Replace(typeof(IconRenderObjectComponent), typeof(GatorIconRenderObjectComponent));
		}
	}
}
