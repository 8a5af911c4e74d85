/*
 * Builds game 8's components on top of the defaults, using shared regular-wild action planning and
 * a divided icon model, adding line buttons and regular free-spin sound, and removing the default
 * start-free-spins popup.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Info
{
    class SlotComponents8 : DefaultSlotComponents
    {
        protected override void Configure()
        {
            // The base configuration runs first, and the edits that follow modify its result.
            base.Configure();
            Replace(typeof(ActionPlanBuilderComponent), typeof(RegularWildActionPlanBuilderComponent));
            Append(typeof(LineButtonsComponent));
            Remove(typeof(DefaultStartFreespinPopupComponent));
            Append(typeof (FreeSpinsRegularSoundComponent));

            Replace(typeof(IconModelComponent), typeof(DividedIconModelComponent));
        }

        public SlotComponents8(ComponentFactory controllerContext)
            : base(controllerContext)
        {
        }
    }
}
