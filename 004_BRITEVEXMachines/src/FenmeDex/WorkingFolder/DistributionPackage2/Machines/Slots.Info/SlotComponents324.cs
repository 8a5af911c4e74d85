/*
 * Builds the component setup for slot 324, a NoWinLinesSlot variant like slot 310. It appends a
 * start popup, the NoWinLines tooltip, the free-spin sound with states and an animator. It then
 * makes twelve Replace calls covering the line and icon models and the enumerator. The rest go to
 * the anticipator, bottom panel, two popups, the free-spin indicator, the icon render object and
 * three animation types, mostly with BillionDollarRun substitutes.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Games.Game324;
using BRITEVEX.Machines.Slots.Games.Game324.Animations;
using BRITEVEX.Machines.Slots.NoWinLinesSlot;
using BRITEVEX.Machines.Slots.NoWinLinesSlot.Components;

namespace BRITEVEX.Machines.Slots.Info
{
    internal class SlotComponents324 : DefaultSlotComponents
    {
        public SlotComponents324(ComponentFactory controllerContext) : base(controllerContext)
        {
        }

        protected override void Configure()
        {
            Append(typeof (StartSlotPopupComponent));
            Append(typeof (NoWinLinesTooltipComponent));
            Append(typeof (FreeSpinsSoundWithStatesComponent));
            Append(typeof (BillionDollarRunAnimatorComponent));
            // The NoWinLines line model and tooltip are shared with slot 310; this slot, however,
            // keeps the base ActionPlanBuilderComponent, which 310 replaces.
            Replace(typeof (LineModelComponent), typeof (NoWinLinesLineModelComponent));
            Replace(typeof (IconModelComponent), typeof (DividedIconModelComponent));
            // FreeSpinsTruncatedIconEnumeratorComponent is used only here; other slots pass
            // IconEnumeratorComponent to Replace with game-specific enumerators.
            Replace(typeof (IconEnumeratorComponent), typeof (FreeSpinsTruncatedIconEnumeratorComponent));
            Replace(typeof (AnticipatorActivatorComponent), typeof (Components.ReferenceAnticipators.ReferenceAnticipatorsActivatorComponent));
            Replace(typeof (DefaultBottomPanelComponent), typeof (MultiplierBottomPanelComponent));
            Replace(typeof (DefaultStartFreespinPopupComponent), typeof (BillionDollarRunStartFreeSpinPopupComponent));
            Replace(typeof (Components.PopupsComponents.LobbyPopups.FiveInRowPopupComponent), typeof (BillionDollarRunFiveInRowPopupComponent));
            // FreeSpinsIndicatorComponent is passed to Replace only in this slot.
            Replace(typeof (FreeSpinsIndicatorComponent), typeof (BillionDollarRunFreeSpinIndicatorComponent));
            Replace(typeof (IconRenderObjectComponent), typeof (BillionDollarRunIconRenderObjectComponent));
            Replace(typeof (Components.Animations.RegularSpinAnimationComponent), typeof (BillionDollarRunRegularSpinAnimationComponent));
            Replace(typeof (Components.Animations.FreespinAnimationComponent), typeof (BillionDollarRunFreeSpinAnimationComponent));
            Replace(typeof (Components.Animations.BonusAnimationComponent), typeof (BillionDollarRunBonusAnimationComponent));
        }
    }
}
