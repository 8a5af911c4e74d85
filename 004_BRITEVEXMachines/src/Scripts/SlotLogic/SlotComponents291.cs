/*
 * Customises the default component list for an ElephantParty slot. It adds the infinite free-spin
 * sound, uses the ElephantParty action-plan builder and replaces the default start-free-spin popup
 * with the additional variant.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Games.Game291;

namespace BRITEVEX.Machines.Slots.Info
{
   internal class SlotComponents291 : DefaultSlotComponents
   {
      public SlotComponents291(ComponentFactory controllerContext) : base(controllerContext)
      {
      }

      protected override void Configure()
      {
         Append(typeof ( FreeSpinsInfiniteSoundComponent ));
         Replace(typeof ( ActionPlanBuilderComponent ), typeof ( ElephantPartyActionPlanBuilderComponent ));
         Replace(typeof(DefaultStartFreespinPopupComponent), typeof(AdditionalStartFreespinPopupComponent));
      }
   }
}
