/*
 * Customises the default component list for a KingGold slot. Of nine replacements, eight are
 * KingGold versions: end-spin composite event handler, action-plan builder, icon model, free-spins
 * indicator, free-spin animation, gift popups, end-free-spin popup and balance. The ninth turns
 * the start-free-spin popup into the additional variant. A KingGold wild feature and the low
 * free-spin sound are appended.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Machines.Slots.Components.Composite;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Games.Game297;

namespace BRITEVEX.Machines.Slots.Info
{
   internal class SlotComponents297 : DefaultSlotComponents
   {
      public SlotComponents297(ComponentFactory serviceLocator) : base(serviceLocator)
      {
      }

      protected override void Configure()
      {
         Replace(typeof(EndSpinCompositeEventHandlerComponent), typeof(KingGoldCompositeEventHandlerComponent));
         Append(typeof(KingGoldWildFeatureComponent));
         Append(typeof(FreeSpinsLowSoundComponent));

         Replace(typeof(ActionPlanBuilderComponent), typeof(KingGoldActionPlanBuilderComponent));
         Replace(typeof(DefaultStartFreespinPopupComponent), typeof(AdditionalStartFreespinPopupComponent));
         Replace(typeof(IconModelComponent), typeof(KingGoldIconModelComponent));
         Replace(typeof(FreeSpinsIndicatorComponent), typeof(KingGoldFreeSpinIndicatorComponent));
         Replace(typeof(FreespinAnimationComponent), typeof(KingGoldFreespinAnimationComponent));
         Replace(typeof(GiftPopupsComponent), typeof(KingGoldGiftPopupsComponent));
         Replace(typeof(EndFreespinPopupComponent), typeof(KingGoldEndFreespinPopupComponent));
         Replace(typeof(BalanceComponent), typeof(KingGoldBalanceComponent));
      }
   }
}
