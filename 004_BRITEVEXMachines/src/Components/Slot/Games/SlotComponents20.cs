/*
 * Edits the default slot component set. A divided icon model and a regular-wild action plan
 * builder replace the defaults, line buttons and a free-spins sound are added, and the default
 * start-free-spin popup is removed.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Info
{
    internal class SlotComponents20 : DefaultSlotComponents
    {
        public SlotComponents20(ComponentFactory controllerContext) : base(controllerContext)
        {
        }

        protected override void Configure()
        {
            Replace(typeof (IconModelComponent), typeof (DividedIconModelComponent));
            Append(typeof(LineButtonsWithSameValueOneComponent));
            Append(typeof (FreeSpinsRegularSoundComponent));
            Remove(typeof (DefaultStartFreespinPopupComponent));
            Replace(typeof (ActionPlanBuilderComponent), typeof (RegularWildActionPlanBuilderComponent));
        }
    }
}
