/*
 * Assembles the game 318 slot from the default components plus free-fall variants. Configure swaps
 * in a free-fall reel engine, emotions, balance and mega-win popup, and no-win-lines line
 * handling. It also swaps in a game-specific icon model, bottom panel, action plan and animations,
 * plus a state machine with recovery. It removes the five-in-a-row popup and appends a start-game
 * requestor, respin recovery, tooltip, start popup and free-spin sound.
 */
using Autofac;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.Slots.FreeFallSlot.Components;
using BRITEVEX.Machines.Slots.FreeFallSlot.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Games.Game292;
using BRITEVEX.Machines.Slots.Games.Game318;
using BRITEVEX.Machines.Slots.Games.Game318.Animations;
using BRITEVEX.Machines.Slots.NoWinLinesSlot.Components;
using FreeFallIconModelComponent = BRITEVEX.Machines.Slots.FreeFallSlot.Components.IconModelComponent;
using StartFreespinPopupComponent = BRITEVEX.Machines.Slots.Components.PopupsComponents.DefaultStartFreespinPopupComponent;
using StartSlotPopupComponent = BRITEVEX.Machines.Slots.Components.PopupsComponents.StartSlotPopupComponent;
using StartFreeSpinsPopupComponent = BRITEVEX.Machines.Slots.FreeFallSlot.Components.PopupsComponents.StartFreeSpinsPopupComponent;

namespace BRITEVEX.Machines.Slots.Info
{
    class SlotComponents318 : DefaultSlotComponents
    {
        public SlotComponents318(ComponentFactory controllerContext) : base(controllerContext)
        {
        }

        protected override void Configure()
        {
            Replace<ActionPlanBuilderComponent, JosephineActionPlanBuilderComponent>();
            Replace<Components.IconModelComponent, DiamondLifeIconModelComponent>();
            // Both names are aliases. The first is the default PopupsComponents start popup and
            // the second is the FreeFallSlot popup that takes its place. They differ only in the
            // casing of Freespin.
            Replace<StartFreespinPopupComponent, StartFreeSpinsPopupComponent>();
            Replace<ReelEngineComponent, FreeFallReelEngineComponent>();
            Replace<EmotionsGameComponent, FreeFallEmotionsComponent>();
            // In this file the bottom panel swap names BottomPanelComponentBase rather than
            // DefaultBottomPanelComponent.
            Replace<BottomPanelComponentBase, DiamondLifeBottomPanelComponent>();
            Replace<LineModelComponent, NoWinLinesLineModelComponent>();

            Append<StartGameRequestorComponent>();
            Append<DiamondLifeRespinRecoveryComponent>();
            Append<NoWinLinesTooltipComponent>();
            Remove<FiveInRowPopupComponent>();
            Append<StartSlotPopupComponent>();
            Append<DiamondLifeFreeSpinSoundComponent>();

            // Both sides are qualified by namespace because the default type and the free-fall
            // type share the name BalanceComponent.
            Replace<Components.BalanceComponent, FreeFallSlot.Components.BalanceComponent>();
            Replace<Components.GameStateMachineComponent, GameStateMachineWithRecoveryComponent>();
            Replace<FreespinAnimationComponent, DiamondLifeFreeSpinAnimationComponent>();
            Replace<RegularSpinAnimationComponent, DiamondLifeRegularSpinAnimationComponent>();
            Replace<MegaWinPopupComponent, FreeFallMegaWinPopupComponent>();
        }
    }
}
