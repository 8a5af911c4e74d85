/*
 * Customises the default component list for a LoveBoat slot. The free-spins background and default
 * start-free-spin popup are removed and LoveBoat versions appended, rather than swapped with
 * Replace. Start-bonus, end-free-spin popup, reel sound, action-plan builder, free-spin and bonus
 * animations, balance, autospin and mega-win popup get LoveBoat replacements. A LoveBoat scatter
 * popup, free-spins bottom panel and infinite free-spin sound are added on top.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Games.Game276;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;

namespace BRITEVEX.Machines.Slots.Info
{
   internal class SlotComponents276 : DefaultSlotComponents
   {
      public SlotComponents276(ComponentFactory serviceLocator) : base(serviceLocator)
      {
      }

      protected override void Configure()
      {
         // Removed and followed by an appended LoveBoat background, not replaced in place.
         Remove(typeof(FreeSpinsBackgroundComponent));
         Append(typeof(LoveBoatFreeSpinsBackgroundComponent));

         Replace(typeof(StartBonusGameComponent), typeof(LoveBoatStartBonusGameComponent));
         Remove(typeof(DefaultStartFreespinPopupComponent));
         Append(typeof(LoveBoatBeginFreeSpinsPopupComponent));
         Replace(typeof ( EndFreespinPopupComponent ), typeof ( LoveBoatEndFreeSpinsPopupComponent ));
         Replace(typeof(ReelSoundModelComponent), typeof(LoveBoatReelSoundModelComponent));
         Replace(typeof(ActionPlanBuilderComponent), typeof(LoveBoatActionPlanBuilderComponent));
         Append(typeof(LoveBoatScatterPopupComponent));
         Append(typeof(LoveBoatFreeSpinsBottomPanelComponent));
         Replace(typeof ( FreespinAnimationComponent ), typeof ( LoveBoatFreeSpinAnimationComponent ));
         Replace(typeof ( BonusAnimationComponent ), typeof ( LoveBoatBonusAnimationComponent ));
         Append(typeof(LoveBoatFreeSpinsInfiniteSoundComponent));
         Replace(typeof(BalanceComponent), typeof(LoveBoatBalanceComponent));
         Replace(typeof(AutospinComponent), typeof(LoveBoatAutospinComponent));
         Replace(typeof(MegaWinPopupComponent), typeof(LoveBoatMegaWinPopupComponent));
      }
   }
}
