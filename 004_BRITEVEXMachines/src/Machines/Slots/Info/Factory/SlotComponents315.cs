/*
 * Sets up the game 315 slot's components from the default set. Configure drops the five-in-a-row
 * popup, appends sounds, and uses AppendAs to add a progress panel and its popups under the shared
 * ProgressPanel types. Its other calls swap the bottom panel, balance, spin, free-spin and scatter
 * animations and autospin for progress-panel variants, along with game-specific icon enumerator,
 * icon model, reel config, start popup and action plan types.
 */
using Autofac;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Components.ProgressPanel;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Game315;
using Animations = BRITEVEX.Machines.Slots.Components.Animations;
using StartFreespinPopupComponent = BRITEVEX.Machines.Slots.Components.PopupsComponents.DefaultStartFreespinPopupComponent;

namespace BRITEVEX.Machines.Slots.Info
{
    class SlotComponents315 : DefaultSlotComponents
    {
        public SlotComponents315(ComponentFactory controllerContext) : base(controllerContext)
        {
        }

        protected override void Configure()
        {
            Remove<FiveInRowPopupComponent>();
            Append<FreeSpinsPlayedOnPopupsSoundComponent>();
            Replace<DefaultBottomPanelComponent, ProgressPanelSkipBottomPanelComponent>();
            Replace<BalanceComponent, ProgressPaneldBalanceComponent>();
            AppendAs<LuckyDerbyProgressPanelComponent, ProgressPanelComponent>();
            Replace<Animations.RegularSpinAnimationComponent, ProgressBarSpinAnimationComponent>();
            Replace<Animations.FreespinAnimationComponent, ProgressBarFreeSpinsAnimationComponent>();
            Replace<Animations.ScatterAnimationComponent, ProgressBarScatterAnimationComponent>();
            // AutospinComponent is reached through the Components prefix because this file does
            // not import the Autospins namespace.
            Replace<Components.Autospins.AutospinComponent, ProgressPanelAutospinComponent>();
            Replace<IconEnumeratorComponent, LuckyDerbyIconEnumeratorComponent>();
            Replace<IconModelComponent, LuckyDerbyLongIconModelComponent>();
            Replace<ReelConfigComponent, SymbolReelConfigComponent>();
            // StartFreespinPopupComponent is this file's alias for
            // PopupsComponents.DefaultStartFreespinPopupComponent, so this swaps the same default
            // start popup that other slots name directly.
            Replace<StartFreespinPopupComponent, AdditionalStartFreespinPopupComponent>();
            Replace<ActionPlanBuilderComponent, LuckyDerbyActionPlanBuilderComponent>();
            AppendAs<LuckyDerbyProgressPanelPopupsComponent, ProgressPanelPopupsComponent>();
            Append<WelcomeSoundComponent>();
        }
    }
}
