/*
 * Builds game 341's component list from the defaults. It appends its own wild, sound,
 * reel-animation and lever components, swaps many default components for game-specific or
 * alternate ones, and removes the five-in-a-row lobby popup.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Game341;

namespace BRITEVEX.Machines.Slots.Info
{
	internal class SlotComponents341 : DefaultSlotComponents
	{
		public SlotComponents341(ComponentFactory controllerContext) : base(controllerContext)
		{
		}

		protected override void Configure()
		{
			Append(typeof(WelcomeSoundComponent));
			Append(typeof(AmericanEagleWildComponent));
			Append(typeof(FreeSpinsLowSoundComponent));
			Append(typeof(AmericanEagleReelAnimationComponent));

			Replace(typeof(Components.BottomPanelComponents.DefaultBottomPanelComponent),
				typeof(Components.BottomPanelComponents.FixedLinesBottomPanelComponent));
			Replace(typeof(ActionPlanBuilderComponent), typeof(AmericanEagleActionPlanBuilderComponent));
			Replace(typeof(ReelConfigComponent), typeof(AmericanEagleReelConfigComponent));
			// This generic Replace overload also configures the new sound model, setting its
			// AnticipatorIcons list in the callback.
			Replace<ReelSoundModelComponent, Components.Sounds.AnticipatorReelSoundModelComponent>(c =>
				c.AnticipatorIcons = new[] { 0, 1, 10, 12, 13, 15, 16 });
			Replace(typeof(IconModelComponent), typeof(AmericanEagleIconModelComponent));
			Replace(typeof(IconEnumeratorComponent), typeof(AmericanEagleIconEnumeratorComponent));
			Replace(typeof(AnticipatorActivatorComponent), typeof(AmericanEagleAnticipatorsActivatorComponent));
			Replace(typeof(Components.PopupsComponents.EndFreespinPopupComponent),
				typeof(AmericanEagleEndFreespinPopupComponent));
			Replace(typeof(Components.Composite.EndBonusCompositeEventHandler),
				typeof(AmericanEagleEndBonusEventHandler));
			// The replacement start popup shows the computed free-spin count and whether the spins
			// are additional.
			Replace(typeof(Components.PopupsComponents.DefaultStartFreespinPopupComponent),
				typeof(AmericanEagleStartFreespinPopupComponent));
			Replace(typeof(Components.Animations.FreespinAnimationComponent), typeof(AmericanEagleFreespinAnimationComponent));
			Replace(typeof(Components.Animations.BonusAnimationComponent), typeof(AmericanEagleBonusAnimationComponent));

			Remove(typeof(Components.PopupsComponents.LobbyPopups.FiveInRowPopupComponent));

			// The lever component is appended last, after all replacements and the removal.
			Append(typeof(AmericanEagleLeverComponent));
		}
	}
}
