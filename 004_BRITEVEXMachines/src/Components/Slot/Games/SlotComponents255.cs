/*
 * Edits the default slot component set. It removes the default start-free-spin popup, adds a
 * free-spins sound with states, and replaces the five-in-row popup, icon model, wild activator and
 * action plan builder.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Info
{
    internal class SlotComponents255 : DefaultSlotComponents
    {
        public SlotComponents255(ComponentFactory controllerContext) : base(controllerContext)
        {  
        }

        protected override void Configure()
        {
            Remove(typeof (DefaultStartFreespinPopupComponent));
            Append(typeof(FreeSpinsRegularSoundWithStatesComponent));

            // The Game255 types are fully qualified because that namespace is not among the using
            // directives.
            Replace(typeof(FiveInRowPopupComponent), typeof(BRITEVEX.Machines.Slots.Games.Game255.SpinstonesFiveInRowPopupComponent));
            Replace(typeof(IconModelComponent), typeof(MultiBonusIconModelComponent));
            Replace(typeof(WildActivatorComponent), typeof(ExternalExpandingWildActivatorComponent));
            Replace(typeof(ActionPlanBuilderComponent), typeof(BRITEVEX.Machines.Slots.Games.Game255.SpinstonesActionBlanBuilderComponent));
        }
    }
}
