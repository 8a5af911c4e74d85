/*
 * Customises the inherited default component list for this slot. It adds line buttons and the
 * regular free-spin sound, drops the default start-free-spin popup and the anticipator activator,
 * and swaps in the regular-wild action-plan builder.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Info
{
   internal class SlotComponents11 : DefaultSlotComponents
   {
      public SlotComponents11(ComponentFactory controllerContext) : base(controllerContext)
      {
      }

      protected override void Configure()
      {
         Append(typeof(LineButtonsComponent));
         Remove(typeof(DefaultStartFreespinPopupComponent));
         Remove(typeof(AnticipatorActivatorComponent));
         Append(typeof(FreeSpinsRegularSoundComponent)); 

         Replace(typeof(ActionPlanBuilderComponent), typeof(RegularWildActionPlanBuilderComponent));
      }
   }
}
