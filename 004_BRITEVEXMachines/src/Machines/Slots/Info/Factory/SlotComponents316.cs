/*
 * Gives the game 316 slot its component set on top of DefaultSlotComponents. Configure appends a
 * start popup, a no-win-lines tooltip and a low free-spins sound. It then swaps default types for
 * no-win-lines line handling, a rhombus reel engine and a multiplier bottom panel, along with
 * game-specific icon, popup, background, animation and indicator types.
 */
using Autofac;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.Slots.Games.Game316;
using BRITEVEX.Machines.Slots.NoWinLinesSlot.Components;
using Animations = BRITEVEX.Machines.Slots.Components.Animations;
using EndFreespinPopupComponent=BRITEVEX.Machines.Slots.Components.PopupsComponents.EndFreespinPopupComponent;

namespace BRITEVEX.Machines.Slots.Info
{
    class SlotComponents316 : DefaultSlotComponents
    {
        public SlotComponents316(ComponentFactory controllerContext) : base(controllerContext)
        {
        }

        protected override void Configure()
        {
            Append<StartSlotPopupComponent>();
            Append<NoWinLinesTooltipComponent>();
            Append<FreeSpinsLowSoundComponent>();

            Replace<IconModelComponent, DividedIconModelComponent>();
            // The line model here and the tooltip appended above both come from the NoWinLinesSlot
            // components namespace.
            Replace<LineModelComponent, NoWinLinesLineModelComponent>();
            Replace<ReelEngineComponent, BRITEVEX.Machines.Slots.RhombusSlot.RhombusSlotReelEngineComponent>();
            // EndFreespinPopupComponent resolves through the file's alias to
            // PopupsComponents.EndFreespinPopupComponent. In C# an alias takes precedence over a
            // same-named type from an imported namespace.
            Replace<EndFreespinPopupComponent, PrinceEclipseEndFreeSpinsPopupComponent>();
            Replace<IconRenderObjectComponent, PrinceEclipseIconRenderObjectComponent>();
            Replace<DefaultBottomPanelComponent, MultiplierBottomPanelComponent>();
            Replace<FiveInRowPopupComponent, HQFiveInRowPopupComponent>();
            Replace<DefaultStartFreespinPopupComponent, AdditionalStartFreespinPopupComponent>();
            Replace<FreeSpinsBackgroundComponent, PrinceEclipseFreeSpinsBackgroundComponent>();
            Replace<Animations.RegularSpinAnimationComponent, PrinceEclipseRegularSpinAnimationComponent>();
            Replace<Animations.FreespinAnimationComponent, PrinceEclipseFreeSpinAnimationComponent>();
            Replace<FreeSpinsIndicatorComponent, PrinceEclipseFreeSpinsIndicatorComponent>();
            Replace<IconRenderObjectComponent, PrinceEclipseIconRenderObjectComponent>();
        }
    }
}
