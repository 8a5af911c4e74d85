/*
 * Builds the component list for game 340 by starting from the default list and editing it in
 * Configure. The three appended types go to the end of the list. Each Replace swaps an entry in
 * place, keeping its position and stored base type, and needs the new type to subclass that base,
 * otherwise ArgumentException is thrown. A type that isn't listed throws IndexOutOfRangeException.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.Slots.Components.Promotions.LucyOnReels;
using BRITEVEX.Machines.Slots.Components.Promotions.StickyWilds;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Game340;
using BRITEVEX.Machines.Slots.Games.Game340.Animations;
using BRITEVEX.Machines.Slots.NoWinLinesSlot;
using BRITEVEX.Machines.Slots.NoWinLinesSlot.Components;

namespace BRITEVEX.Machines.Slots.Info
{
    internal class SlotComponents340 : DefaultSlotComponents
    {
        /// <summary>
        /// No slot context is passed, so SlotContext stays null for this slot.
        /// </summary>
        public SlotComponents340(ComponentFactory controllerContext)
            : base(controllerContext)
        {
        }

        protected override void Configure()
        {
            Append(typeof(MoonHuntressStartSlotComponent));
            Append(typeof(FreeSpinsLowSoundOnWinComponent));
            Append(typeof(NoWinLinesTooltipComponent));

            Replace(typeof(EmotionsGameComponent), typeof(SeparateEmotionsGameComponent));
            Replace(typeof(FiveInRowPopupComponent), typeof(MoonHuntressNInRowPopupComponent));
            Replace(typeof(FreeSpinsBackgroundComponent), typeof(DoubleFreeSpinsBackgroundComponent));
            Replace(typeof(LineModelComponent), typeof(NoWinLinesLineModelComponent));
            // Matches either the default icon model or the stand-mode one, because lookups compare
            // both an entry's type and its base type.
            Replace(typeof(IconModelComponent), typeof(MoonHuntressIconModelComponent));
            Replace(typeof(ReelConfigComponent), typeof(SymbolReelConfigComponent));
            Replace(typeof(IconEnumeratorComponent), typeof(MoonHuntressIconEnumeratorComponent));
            Replace(typeof(IconRenderObjectComponent), typeof(MoonHuntressIconRenderObjectComponent));
            // DefaultBottomPanelComponent is found by its own type, and the new panel is checked
            // against the stored base BottomPanelComponentBase.
            Replace(typeof(DefaultBottomPanelComponent), typeof(MultiplierBottomPanelComponent));
            Replace(typeof(DefaultStartFreespinPopupComponent), typeof(AdditionalStartFreespinPopupComponent));
            Replace(typeof(MegaWinPopupComponent), typeof(MoonHuntressMegaWinPopupComponent));
            Replace(typeof(AnticipatorActivatorComponent), typeof(Components.ReferenceAnticipators.ReferenceAnticipatorsActivatorComponent));
            Replace(typeof(ActionPlanBuilderComponent), typeof(NoWinLinesActionPlanBuilderComponent));
            Replace(typeof(RegularSpinAnimationComponent), typeof(MoonHuntressRegularSpinAnimationComponent));
            Replace(typeof(FreespinAnimationComponent), typeof(MoonHuntressFreeSpinAnimationComponent));
            Replace(typeof(ScatterAnimationComponent), typeof(MoonHuntressScatterAnimationComponent));
            // The entry is dropped, so BonusAnimationComponent is neither registered nor created
            // for this slot.
            Remove(typeof(BonusAnimationComponent));
        }
    }
}
