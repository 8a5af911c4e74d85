/*
 * Customises the default component list for a HippieHippo slot. The default start-free-spin popup
 * is dropped, with nothing put in its place, and a scatter minigame component and the regular
 * free-spin sound are added. Seven components each get a HippieHippo replacement: autospin,
 * action-plan building, icon model, bonus animation, scatter animation, free-spin animation, wild
 * activation and reel sound.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Games.Game263;

namespace BRITEVEX.Machines.Slots.Info
{
   internal class SlotComponents263 : DefaultSlotComponents
   {
      public SlotComponents263(ComponentFactory serviceLocator) : base(serviceLocator)
      {
      }

      protected override void Configure()
      {
         Remove(typeof(DefaultStartFreespinPopupComponent));
         Append(typeof(HippieHippoScatterMinigameComponent));

         Replace(typeof(AutospinComponent), typeof(HippieHippoAutospinComponent));
         Replace(typeof(ActionPlanBuilderComponent), typeof(HippieHippoActionPlanBuilderComponent));
         Replace(typeof(IconModelComponent), typeof(HippieHippoIconModelComponent));
         Replace(typeof(BonusAnimationComponent), typeof(HippieHippoBonusAnimationComponent));
         Replace(typeof(ScatterAnimationComponent), typeof(HippieHippoScatterAnimationComponent));
         Replace(typeof(FreespinAnimationComponent), typeof(HippieHippoFreespinAnimationComponent));
         Replace(typeof(WildActivatorComponent), typeof(HippieHippoWildActivatorComponent));
         Append(typeof(FreeSpinsRegularSoundComponent));
         Replace(typeof(ReelSoundModelComponent), typeof(HippieHippoReelSoundModelComponent));
      }
   }
}
