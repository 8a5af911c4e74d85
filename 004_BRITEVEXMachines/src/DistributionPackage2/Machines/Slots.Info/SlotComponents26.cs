/*
 * Configures slot 26 with small changes to the base set. It appends LineButtonsComponent and
 * FreeSpinsRegularSoundComponent, removes the start-freespin popup type, and makes one Replace
 * call for the action plan builder.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Info
{
    class SlotComponents26 : DefaultSlotComponents
    {
        public SlotComponents26(ComponentFactory controllerContext) : base(controllerContext)
        {
        }

        protected override void Configure()
        {
            Append(typeof (LineButtonsComponent));

            //default free spins not used. 
            Remove(typeof(Components.PopupsComponents.DefaultStartFreespinPopupComponent));

            Append(typeof (FreeSpinsRegularSoundComponent));

            Replace(typeof(ActionPlanBuilderComponent), typeof(RegularWildActionPlanBuilderComponent));
        }
    }
}
