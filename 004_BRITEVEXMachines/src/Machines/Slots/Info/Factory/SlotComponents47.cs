/*
 * Fits the default components to the game 47 slot by swapping its action plan builder, wild
 * activator and game state machine, dropping the default start free-spin popup and adding line
 * buttons and a free-spins sound.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Game47;

namespace BRITEVEX.Machines.Slots.Info
{
    class SlotComponents47 : DefaultSlotComponents
    {
        public SlotComponents47(ComponentFactory controllerContext) : base(controllerContext)
        {
            // These calls sit in the constructor body, which C# runs after the base constructor
            // returns. The other slot classes in this document make such calls in a Configure
            // override instead.
            Replace<ActionPlanBuilderComponent, LoveInVeniceActionPlanBuilderComponent>();
            Replace<WildActivatorComponent, LoveInVeniceWildActivatorComponent>();
            Replace<GameStateMachineComponent, LoveInVeniceGameStateMachineComponent>();
            Remove<Components.PopupsComponents.DefaultStartFreespinPopupComponent>();
            Append<LineButtonsComponent>();
            Append<FreeSpinsRegularSoundWithStatesComponent>();
        }
    }
}
