/*
 * Adjusts the default components for the game 32 slot. Configure uses the regular-wild action plan
 * builder and the divided icon model, adds line buttons and a regular free-spins sound, and
 * removes the default start free-spin popup.
 */
using Autofac;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Components.Promotions.StickyWilds;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Game32;
using Animations = BRITEVEX.Machines.Slots.Components.Animations;

namespace BRITEVEX.Machines.Slots.Info
{
    class SlotComponents32 : DefaultSlotComponents
    {
        public SlotComponents32(ComponentFactory serviceLocator) : base(serviceLocator)
        {
        }

        protected override void Configure()
        {
            Replace<ActionPlanBuilderComponent, RegularWildActionPlanBuilderComponent>();
            Append<LineButtonsComponent>();
            Remove<DefaultStartFreespinPopupComponent>();
            Append<FreeSpinsRegularSoundComponent>();
            Replace<IconModelComponent, DividedIconModelComponent>();
        }
    }
}
