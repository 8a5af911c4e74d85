/*
 * Customises the default component list. It adds line buttons and the infinite free-spin sound,
 * removes the anticipator activator and the default start-free-spin popup, and uses the
 * regular-wild action-plan builder from Games.Common.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;

namespace BRITEVEX.Machines.Slots.Info
{
   internal class SlotComponents2 : DefaultSlotComponents
   {
      public SlotComponents2(ComponentFactory controllerContext) : base(controllerContext)
      {
      }

      protected override void Configure()
      {
         Append(typeof(LineButtonsComponent));
         Append(typeof(FreeSpinsInfiniteSoundComponent));
         Remove(typeof(AnticipatorActivatorComponent));
         Remove(typeof(DefaultStartFreespinPopupComponent));

         Replace(typeof(ActionPlanBuilderComponent), typeof(Games.Common.RegularWildActionPlanBuilderComponent));
      }
   }
}
