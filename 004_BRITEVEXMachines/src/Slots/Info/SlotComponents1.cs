/*
 * Sets up the components for slot 1 by adding line buttons and an infinite free-spin sound,
 * removing the anticipator activator and the default start-free-spin popup, and using the
 * regular-wild action-plan builder.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Info
{
    class SlotComponents1 : DefaultSlotComponents
    {
        public SlotComponents1(ComponentFactory controllerContext) : base(controllerContext)
        {
        }

        protected override void Configure()
        {
            Append(typeof (LineButtonsComponent));
            Append(typeof (FreeSpinsInfiniteSoundComponent));
            Remove(typeof (AnticipatorActivatorComponent));
            Remove(typeof (DefaultStartFreespinPopupComponent));
            Replace(typeof(ActionPlanBuilderComponent), typeof(RegularWildActionPlanBuilderComponent));
        }
    }
}
