/*
 * Customises the default component list. The start-free-spin popup becomes the additional variant
 * and the action-plan builder the regular-wild one. The icon model, anticipator activator and reel
 * sound model become an anticipator icon model, an anticipator icon activator and an alternating
 * reel sound model. Nothing is appended or removed.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Game278;

namespace BRITEVEX.Machines.Slots.Info
{
   internal class SlotComponents278 : DefaultSlotComponents
   {
      public SlotComponents278(ComponentFactory controllerContext) : base(controllerContext)
      {
      }

      protected override void Configure()
      {
         Replace(typeof(DefaultStartFreespinPopupComponent), typeof(AdditionalStartFreespinPopupComponent));
         Replace(typeof(ActionPlanBuilderComponent), typeof(RegularWildActionPlanBuilderComponent));

         Replace(typeof(IconModelComponent), typeof(CasinoCaperAnticipatorIconModelComponent));
         Replace(typeof(AnticipatorActivatorComponent), typeof(AnticipatorIconActivatorComponent));
         Replace(typeof(ReelSoundModelComponent), typeof(AlternatingReelSoundModelComponent));
      }
   }
}
