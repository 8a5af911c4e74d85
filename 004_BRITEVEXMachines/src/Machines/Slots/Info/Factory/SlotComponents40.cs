/*
 * Fits the default components to the game 40 slot. Configure appends a stop sound, a line-buttons
 * variant, a scatter minigame and a free-spins sound with states, and removes the default start
 * free-spin popup. It also swaps the reel sound model, icon model, action plan builder, game state
 * machine and free-spins indicator for game-specific types.
 */
using Autofac;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Games.Game40;
using Animations = BRITEVEX.Machines.Slots.Components.Animations;

namespace BRITEVEX.Machines.Slots.Info
{
    class SlotComponents40 : DefaultSlotComponents
    {
        public SlotComponents40(ComponentFactory controllerContext) : base(controllerContext)
        {
        }

        protected override void Configure()
        {
            Append<SpinovationsAlwaysStopSoundComponent>();
            Append<LineButtonsWithSameValueOneComponent>();
            Append<SpinovationsScatterMinigameComponent>();
            Append<SpinovationsFreeSpinsSoundWithStatesComponent>();

            Remove<DefaultStartFreespinPopupComponent>();

            Replace<ReelSoundModelComponent, SpinovationsReelSoundModelComponent>();
            Replace<IconModelComponent, SpinovationsIconModelComponent>();
            Replace<ActionPlanBuilderComponent, SpinovationsActionPlanBuilderComponent>();
            Replace<GameStateMachineComponent, SpinovationsGameStateMachineComponent>();
            Replace<FreeSpinsIndicatorComponent, SpinovationsFreeSpinsIndicatorComponent>();
        }
    }
}
