/*
 * Builds the component setup for slot 310, a NoWinLinesSlot variant. It appends a start popup, a
 * BeastAndRose free-spin sound and the NoWinLines tooltip, then makes ten Replace calls. These
 * calls cover the icon and line models, the action plan builder, the bottom panel, the icon render
 * object and four animation types. Several substitutes share a simple name with the type they
 * stand in for, so the namespace qualification on each side decides which type is meant.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Actions.NoWinLines.Animations;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Games.Game310;
using BRITEVEX.Machines.Slots.NoWinLinesSlot;
using BRITEVEX.Machines.Slots.NoWinLinesSlot.Components;

namespace BRITEVEX.Machines.Slots.Info
{
    class SlotComponents310 : DefaultSlotComponents
    {
        public SlotComponents310(ComponentFactory controllerContext) : base(controllerContext)
        {
        }

        protected override void Configure()
        {

            Append(typeof(StartSlotPopupComponent));
            Append(typeof(BeastAndRoseFreeSpinsSoundComponent));


            Append(typeof(NoWinLinesTooltipComponent));
            Replace(typeof(IconModelComponent), typeof(BeastAndRoseIconModelComponent));
            // The NoWinLines line model works with the NoWinLines action plan builder below; slot
            // 324 uses the same line model and tooltip.
            Replace(typeof(LineModelComponent), typeof(NoWinLinesLineModelComponent));

            Replace(typeof (DefaultStartFreespinPopupComponent), typeof (BeastAndRoseStartFreespinPopupComponent));
            Replace(typeof(ActionPlanBuilderComponent), typeof(NoWinLinesActionPlanBuilderComponent));
            Replace(typeof(DefaultBottomPanelComponent), typeof(CustomMaxBetTooltipMultiplierBottomPanelComponent));
            Replace(typeof(IconRenderObjectComponent), typeof(BeastAndRoseIconRenderObjectComponent));
            // The first argument is qualified with Components.Animations. The bare name in the
            // second resolves through the using directives to another type with the same simple
            // name. Dropping the qualifier would make both arguments resolve alike or become
            // ambiguous.
            Replace(typeof(Components.Animations.RegularSpinAnimationComponent), typeof(RegularSpinAnimationComponent));
            Replace(typeof(Components.Animations.FreespinAnimationComponent), typeof(FreespinAnimationWildsComponent));
            Replace(typeof(Components.Animations.BonusAnimationComponent), typeof(BonusAnimationComponent));
            // Both sides are written out in full because a ScatterAnimationComponent exists in
            // Components.Animations and in Components.Actions.Animations.
            Replace(typeof(Components.Animations.ScatterAnimationComponent), typeof(Components.Actions.Animations.ScatterAnimationComponent));
        }
    }
}
