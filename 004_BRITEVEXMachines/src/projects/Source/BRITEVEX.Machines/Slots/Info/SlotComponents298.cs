/*
 * Builds the component set for slot 298 from the default slot components. It swaps in free-fall
 * reel, animation, balance and mega-win versions, plus crystal-spells action-plan, icon-model,
 * progress and state-machine components. It also adds free-spin sound and respin recovery
 * components and drops the five-in-a-row popup.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;
using BRITEVEX.Machines.Slots.Components.Common;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.Slots.FreeFallSlot.Components;
using BRITEVEX.Machines.Slots.FreeFallSlot.Components.Animations;
using BRITEVEX.Machines.Slots.Games.Game298;

namespace BRITEVEX.Machines.Slots.Info
{
    internal class SlotComponents298 : DefaultSlotComponents
    {
        public SlotComponents298(ComponentFactory controllerContext) : base(controllerContext)
        {
        }

        /// <summary>
        /// Each Replace names the default component type first and its substitute second; Append
        /// adds a component and Remove drops one.
        /// </summary>
        protected override void Configure()
        {
            Replace<ActionPlanBuilderComponent, CrystalSpellsActionPlanBuilderComponent>();
            Replace<DefaultStartFreespinPopupComponent, AdditionalStartFreespinPopupComponent>();
            Replace<ReelEngineComponent, FreeFallReelEngineComponent>();
            Replace<EmotionsGameComponent, FreeFallEmotionsComponent>();
            Replace<BottomPanelComponentBase, SkipBottomPanelComponent>();
            Append<FreeSpinsSoundWithStatesComponent>();
            Append<RespinRecoveryComponent>();
            Remove<FiveInRowPopupComponent>();
            Append<CrystalSpellsProgressComponent>();
            Replace<IconModelComponent, CrystalSpellsIconModelComponent>();
            // Both Components namespaces are imported and each holds a BalanceComponent, so both
            // types must be fully qualified to avoid an ambiguous name.
            Replace<BRITEVEX.Machines.Slots.Components.BalanceComponent, BRITEVEX.Machines.Slots.FreeFallSlot.Components.BalanceComponent>();
            Replace<Components.GameStateMachineComponent, CrystalSpellsGameStateMachineComponent>();
            // The Animations namespaces of both the default and free-fall components are imported,
            // so full names are needed here and on the next line.
            Replace<BRITEVEX.Machines.Slots.Components.Animations.FreespinAnimationComponent, BRITEVEX.Machines.Slots.FreeFallSlot.Components.Animations.FreespinAnimationComponent>();
            Replace<BRITEVEX.Machines.Slots.Components.Animations.RegularSpinAnimationComponent, BRITEVEX.Machines.Slots.FreeFallSlot.Components.Animations.RegularSpinAnimationComponent>();
            Replace<MegaWinPopupComponent, FreeFallMegaWinPopupComponent>();
        }
    }
}
