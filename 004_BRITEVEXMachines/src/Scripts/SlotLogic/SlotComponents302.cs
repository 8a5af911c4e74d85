/*
 * Customises the default component list for a KittyBoots slot. It adds the infinite free-spin
 * sound and a welcome sound, swaps in the KittyBoots action-plan builder and icon enumerator, and
 * replaces the default start-free-spin popup with the additional variant.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Games.Game302;

namespace BRITEVEX.Machines.Slots.Info
{
    internal class SlotComponents302 : DefaultSlotComponents
    {
       public SlotComponents302(ComponentFactory controllerContext) : base(controllerContext)
       {
       }

        protected override void Configure()
        {
           Append(typeof(FreeSpinsInfiniteSoundComponent));
           Append(typeof(WelcomeSoundComponent));

           Replace(typeof(ActionPlanBuilderComponent), typeof(KittyBootsActionPlanBuilderComponent));
           Replace(typeof(IconEnumeratorComponent), typeof(KittyBootsIconEnumeratorComponent));
           Replace(typeof(DefaultStartFreespinPopupComponent), typeof(AdditionalStartFreespinPopupComponent));
        }
    }
}
