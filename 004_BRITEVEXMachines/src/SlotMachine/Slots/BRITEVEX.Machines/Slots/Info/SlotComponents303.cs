/*
 * Overrides Configure for one game built on the NoWinLines component set. It appends start popup,
 * scatter, free-spin sound and tooltip components. It then replaces the icon model, line model,
 * action plan builder, bottom panel, free-spin start popup and all four animation components with
 * game or no-win-lines variants.
 */
using BRITEVEX.Machines.Slots.Components;
using NoWinLines = BRITEVEX.Machines.Slots.Components.Actions.NoWinLines;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Games.Game303;
using BRITEVEX.Machines.Slots.NoWinLinesSlot;
using BRITEVEX.Machines.Slots.NoWinLinesSlot.Components;

namespace BRITEVEX.Machines.Slots.Info
{
	internal class SlotComponents303 : DefaultSlotComponents
	{
		public SlotComponents303(ComponentFactory controllerContext) : base(controllerContext)
		{
		}

		protected override void Configure()
		{
			Append(typeof(StartSlotPopupComponent));
			Append(typeof(ChiliLocoScatterComponent));
			Append(typeof(FreeSpinsSoundWithStatesComponent));
			Append(typeof(NoWinLinesTooltipComponent));

			Replace(typeof(IconModelComponent), typeof(ChiliLocoIconModelComponent));
			Replace(typeof(LineModelComponent), typeof(NoWinLinesLineModelComponent));
			Replace(typeof(ActionPlanBuilderComponent), typeof(NoWinLinesActionPlanBuilderComponent));
			Replace(typeof(DefaultBottomPanelComponent), typeof(CustomMaxBetTooltipMultiplierBottomPanelComponent));
			Replace(typeof(DefaultStartFreespinPopupComponent), typeof(ChiliLocoStartFreeSpinPopupComponent));
			// The NoWinLines alias among the using directives lets each replacement name a type
			// under Components.Actions.NoWinLines.Animations. That type's simple name matches the
			// unqualified type being replaced, which resolves through the using directives.
			Replace(typeof(RegularSpinAnimationComponent), typeof(NoWinLines.Animations.RegularSpinAnimationComponent));
			Replace(typeof(FreespinAnimationComponent), typeof(NoWinLines.Animations.FreeSpinAnimationComponent));
			Replace(typeof(BonusAnimationComponent), typeof(NoWinLines.Animations.BonusAnimationComponent));
			Replace(typeof(ScatterAnimationComponent), typeof(NoWinLines.Animations.ScatterAnimationComponent));
		}
	}
}
