/*
 * Builds the component set for slot 336 starting from the default set. It appends range-bet,
 * free-spin sound, welcome sound and gift icon components. It registers WizardOfLuck progress
 * panel and popup components under their base types. It substitutes variants for the state
 * machine, bottom panel, balance, animations, autospin, icons, reel engine, wilds and free-spin
 * background.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;
using BRITEVEX.Machines.Slots.Components.ExpandingWilds;
using BRITEVEX.Machines.Slots.Components.ProgressPanel;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.Slots.Games.Game336;

namespace BRITEVEX.Machines.Slots.Info
{
    internal class SlotComponents336 : DefaultSlotComponents
    {
        public SlotComponents336(ComponentFactory controllerContext)
            : base(controllerContext)
        {
        }

        protected override void Configure()
        {
            Append(typeof(RangeBetManagerConfigComponent));
            Append(typeof(FreeSpinsLowSoundOnWinComponent));
            Replace(typeof(GameStateMachineComponent), typeof(WizardOfLuckGameStateMachineComponent));
            Replace(typeof(DefaultBottomPanelComponent), typeof(WizardOfLuckBottomPanelComponent));
            Replace(typeof(BalanceComponent), typeof(ProgressPaneldBalanceComponent));
            AppendAs(typeof(WizardOfLuckProgressPanelComponent), typeof(ProgressPanelComponent));
            // Regular, free-spin, scatter and bonus animations and autospin all take progress-bar
            // variants, pairing with the progress panel component appended just above.
            Replace(typeof(RegularSpinAnimationComponent), typeof(ProgressBarSpinAnimationComponent));
            Replace(typeof(FreespinAnimationComponent), typeof(ProgressBarFreeSpinsAnimationComponent));
            Replace(typeof(ScatterAnimationComponent), typeof(ProgressBarScatterAnimationComponent));
            Replace(typeof(BonusAnimationComponent), typeof(ProgressBarBonusAnimationComponent));
            Replace(typeof(AutospinComponent), typeof(ProgressPanelAutospinComponent));
            AppendAs(typeof(WizardOfLuckProgressPanelPopupsComponent), typeof(ProgressPanelPopupsComponent));
            // Turns on IsIntroPopupPresent for the popups component appended just above.
            Configure<WizardOfLuckProgressPanelPopupsComponent>(c => c.IsIntroPopupPresent = true);
            Append(typeof(WelcomeSoundComponent));
            Append(typeof(WizardOfLuckGiftIconComponent));
            Replace(typeof(IconEnumeratorComponent), typeof(WizardOfLuckIconEnumeratorComponent));
            Replace(typeof(IconRenderObjectComponent), typeof(WizardOfLuckIconRenderObjectComponent));
            Replace(typeof(DefaultStartFreespinPopupComponent), typeof(AdditionalStartFreespinPopupComponent));
            Replace(typeof(ActionPlanBuilderComponent), typeof(WizardOfLuckActionPlanBuilderComponent));
            Replace(typeof(FiveInRowPopupComponent), typeof(WizardOfLuckFiveInRowPopupComponent));
            Replace(typeof(IconModelComponent), typeof(WizardOfLuckIconModelComponent));
            // Reel engine and wild activator both move to expanding-wild variants.
            Replace(typeof(ReelEngineComponent), typeof(ExpandingWildsReelEngineComponent));
            Replace(typeof(WildActivatorComponent), typeof(ExpandingWildsActivatorComponent));
            Replace(typeof(FreeSpinsBackgroundComponent), typeof(DoubleFreeSpinsBackgroundComponent));
        }
    }
}
