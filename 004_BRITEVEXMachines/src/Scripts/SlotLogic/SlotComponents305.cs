/*
 * Customises the default component list for a KissVampire slot. It adds welcome and infinite
 * free-spin sounds, and gives the start-free-spin popup, action-plan builder and icon model
 * KissVampire versions.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Games.Game305;

namespace BRITEVEX.Machines.Slots.Info
{
    internal class SlotComponents305 : DefaultSlotComponents
    {
       public SlotComponents305(ComponentFactory controllerContext) : base(controllerContext)
       {
       }

        protected override void Configure()
        {
           Append(typeof(WelcomeSoundComponent));
           Append(typeof(FreeSpinsInfiniteSoundComponent));
           // This uses a slot-specific start popup, not the additional variant that several
           // sibling slots use.
           Replace(typeof(DefaultStartFreespinPopupComponent), typeof(KissVampireStartFreespinPopupComponent));

           Replace(typeof(ActionPlanBuilderComponent), typeof(KissVampireActionPlanBuilderComponent));
           Replace(typeof(IconModelComponent), typeof(KissVampireIconModelComponent));
        }
    }
}
