/*
 * Adjusts the default components for the game 45 slot. Configure adds line buttons and a
 * free-spins sound with states, removes the default start free-spin popup, and swaps in a
 * multi-bonus icon model, a render-target wild activator and NSoundsReelSoundModelComponent.
 */
using Autofac;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Sounds;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Info
{
    class SlotComponents45 : DefaultSlotComponents
    {
        public SlotComponents45(ComponentFactory controllerContext) : base(controllerContext)
        {
        }

        protected override void Configure()
        {
            Append<LineButtonsComponent>();

            Remove<Components.PopupsComponents.DefaultStartFreespinPopupComponent>();

            Replace<IconModelComponent, MultiBonusIconModelComponent>();

            Replace<WildActivatorComponent, RenderTargetWildActivatorComponent>();

            Replace<ReelSoundModelComponent, NSoundsReelSoundModelComponent>();

            Append<FreeSpinsRegularSoundWithStatesComponent>();
        }
    }
}
