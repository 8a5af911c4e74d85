/*
 * Overrides Configure for one respin game. Four Append calls add sticky-icon, welcome-sound,
 * respin and free-spin sound components. Twelve Replace calls substitute autospin, balance, action
 * plan, animations, icon render objects, bottom panel, popups, reel engine and icon model with
 * game or respin variants.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Games.Common.Respin;
using BRITEVEX.Machines.Slots.Games.Game304;
using BRITEVEX.Machines.Slots.Games.Game304.Animations;

namespace BRITEVEX.Machines.Slots.Info
{
	internal class SlotComponents304 : DefaultSlotComponents
	{
		public SlotComponents304(ComponentFactory controllerContext) : base(controllerContext)
		{

		}

		protected override void Configure()
		{
			Append(typeof(SecretUnicornStickyIconsComponent));
			Append(typeof(WelcomeSoundComponent));
			Append(typeof(SecretUnicornRespinComponent));
			Append(typeof(SecretUnicornFreeSpinsSoundComponent));

			// Autospin and balance are replaced first, both by respin variants that match the
			// respin component appended above.
			Replace(typeof(AutospinComponent), typeof(RespinAutospinComponent));
			Replace(typeof(BalanceComponent), typeof(SecretUnicornRespinBalanceComponent));
			Replace(typeof(ActionPlanBuilderComponent), typeof(SecretUnicornActionPlanBuilderComponent));
			Replace(typeof(RegularSpinAnimationComponent), typeof(SecretUnicornRegularSpinAnimationComponent));
			Replace(typeof(FreespinAnimationComponent), typeof(SecretUnicornFreeSpinAnimationComponent));
			// The icon render object and its animated counterpart are each replaced by a variant
			// for this game.
			Replace(typeof(IconRenderObjectComponent), typeof(SecretUnicornIconRenderObjectComponent));
			Replace(typeof(AnimIconRenderObjectComponent), typeof(SecretUnicornAnimIconRenderObjectComponent));
			// The bottom panel becomes a fixed-lines variant here, whereas other respin games in
			// this document use a respin panel.
			Replace(typeof(DefaultBottomPanelComponent), typeof(FixedLinesBottomPanelComponent));
			Replace(typeof(DefaultStartFreespinPopupComponent), typeof(AdditionalStartFreespinPopupComponent));
			Replace(typeof(ReelEngineComponent), typeof(SecretUnicornReelEngineComponent));
			Replace(typeof(EndFreespinPopupComponent), typeof(SecretUnicornEndFreespinPopupComponent));
			Replace(typeof(IconModelComponent), typeof(SecretUnicornIconModelComponent));
		}
	}
}
