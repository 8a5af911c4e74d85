/*
 * Customises the default component list for a DragonWays slot without pay lines. The line model
 * comes from NoWinLinesLineModelComponent and the bottom panel from
 * CustomMaxBetTooltipMultiplierBottomPanelComponent, but the action-plan builder is the DragonWays
 * one, not the NoWinLines builder. A start popup, no-lines tooltip, DragonWays free-spins feature
 * and infinite free-spin sound are added. Gift popups, regular-spin animation, reel sound,
 * start-free-spin popup and icon enumerator get replacements.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Games.Game283;
using BRITEVEX.Machines.Slots.NoWinLinesSlot.Components;

namespace BRITEVEX.Machines.Slots.Info
{
    internal class SlotComponents283 : DefaultSlotComponents
    {
       public SlotComponents283(ComponentFactory serviceLocator) : base(serviceLocator)
       {
       }

        protected override void Configure()
        {
           Append(typeof(StartSlotPopupComponent));
           Append(typeof(NoWinLinesTooltipComponent));
           Append(typeof(DragonWaysFreespinsFeatureComponent));
           Append(typeof(FreeSpinsInfiniteSoundComponent));

           Replace(typeof(GiftPopupsComponent), typeof(DragonWaysGiftPopupsComponent));
           Replace(typeof(RegularSpinAnimationComponent), typeof(DragonWaysRegularSpinAnimationComponent));
           Replace(typeof(ActionPlanBuilderComponent), typeof(DragonWaysActionPlanBuilderComponent));
           // Gives the slot a line model whose line and reel-bound line counts are both zero.
           Replace(typeof(LineModelComponent), typeof(NoWinLinesLineModelComponent));
           Replace(typeof(DefaultBottomPanelComponent), typeof(CustomMaxBetTooltipMultiplierBottomPanelComponent));
           Replace(typeof(ReelSoundModelComponent), typeof(DragonWaysReelSoundModelComponent));
           Replace(typeof(DefaultStartFreespinPopupComponent), typeof(AdditionalStartFreespinPopupComponent));
           Replace(typeof(IconEnumeratorComponent), typeof(FreeSpinsTruncatedIconEnumeratorComponent));
        }
    }
}
