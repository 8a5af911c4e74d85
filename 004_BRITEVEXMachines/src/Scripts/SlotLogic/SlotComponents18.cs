/*
 * Customises the default component list for this slot. It drops the default start-free-spin popup
 * and adds the regular free-spin sound plus the same-value variant of line buttons. The
 * action-plan builder and reel sound model are replaced by a regular-wild builder and a SaloonRush
 * sound model.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Game18;

namespace BRITEVEX.Machines.Slots.Info
{
   internal class SlotComponents18 : DefaultSlotComponents
   {
      public SlotComponents18(ComponentFactory controllerContext) : base(controllerContext)
      {
      }

      protected override void Configure()
      {
         Remove(typeof(DefaultStartFreespinPopupComponent));
         Append(typeof(FreeSpinsRegularSoundComponent));
         Append(typeof(LineButtonsWithSameValueOneComponent));

         Replace(typeof(ActionPlanBuilderComponent), typeof(RegularWildActionPlanBuilderComponent));
         Replace(typeof(ReelSoundModelComponent), typeof(SaloonRushReelSoundModelComponent));
      }
   }
}
