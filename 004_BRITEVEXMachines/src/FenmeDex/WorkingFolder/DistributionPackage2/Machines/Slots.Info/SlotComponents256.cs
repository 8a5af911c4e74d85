/*
 * Builds the component setup for slot 256. It appends line buttons and the regular free-spin
 * sound, and makes six Replace calls with CloversBells substitutes and an icon-based anticipator
 * activator.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Game256;

namespace BRITEVEX.Machines.Slots.Info
{
    class SlotComponents256 : DefaultSlotComponents
    {
        public SlotComponents256(ComponentFactory controllerContext) : base(controllerContext)
        {
        }

        protected override void Configure()
        {

            Append(typeof (LineButtonsComponent));
            Replace(typeof(IconModelComponent), typeof(CloversBellsIconModelComponent));

            Replace(typeof(AnticipatorActivatorComponent), typeof(AnticipatorIconActivatorComponent));

            Replace(typeof (StartBonusGameComponent), typeof (CloversBellsStartBonusComponent));

            Replace(typeof(IconEnumeratorComponent), typeof(CloversBellsIconEnumeratorComponent));

            // FreeSpinsBackgroundComponent is passed to Replace only in this slot.
            Replace(typeof(FreeSpinsBackgroundComponent), typeof(CloversBellsFreeSpinsBackgroundComponent));

            Replace(typeof(ActionPlanBuilderComponent), typeof(CloversBellsActionPlanBuilderComponent));

            Append(typeof(FreeSpinsRegularSoundComponent));
        }
    }
}
