/*
 * Builds the component set for the game 314 slot on top of DefaultSlotComponents. Configure first
 * appends a scatter minigame, a free-spin sound, an icon-info updater and a welcome sound. It then
 * swaps default types for game-specific ones in three groups: popups and the action plan, the
 * long-icon reel pieces, and the progress-panel pieces (balance, spin animations, autospin) that
 * sit alongside the appended progress panels.
 */
using Autofac;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Components.ProgressPanel;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.Slots.Components.Promotions.StickyWilds;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Game314;
using Animations = BRITEVEX.Machines.Slots.Components.Animations;

namespace BRITEVEX.Machines.Slots.Info
{
    class SlotComponents314 : DefaultSlotComponents
    {
        public SlotComponents314(ComponentFactory controllerContext) : base(controllerContext)
        {
        }

        protected override void Configure()
        {
            Append<BrewfestScatterMinigameComponent>();
            Append<BrewfestFreeSpinsSoundComponent>();
            Append<UpdateIconInfoComponent>();
            Append<WelcomeSoundComponent>();

            Replace<ActionPlanBuilderComponent, BrewfestActionPlanBuilderComponent>();
            Replace<DefaultStartFreespinPopupComponent, BrewfestStartFreespinPopupComponent>();
            Replace<EndFreespinPopupComponent, BrewfestEndFreespinPopupComponent>();
            Replace<FiveInRowPopupComponent, LongIconFiveInRowPopupComponent>();
            // This swap and the next three change the icon enumerator, icon model, render object
            // and reel config together to long-icon variants. The five-in-a-row popup above also
            // uses a long-icon variant.
            Replace<IconEnumeratorComponent, BrewfestLongIconEnumeratorComponent>();
            Replace<IconModelComponent, BrewfestLongIconModelComponent>();
            Replace<IconRenderObjectComponent, BrewfestIconRenderObjectComponent>();
            Replace<ReelConfigComponent, LongIconReelConfigComponent>();
            Append<BrewfestFreeSpinsProgressPanelComponent>();
            Replace<Animations.FreespinAnimationComponent, BrewfestFreespinProgressAnimationComponent>();
            Replace<BalanceComponent, ProgressPaneldBalanceComponent>();
            Replace<Animations.RegularSpinAnimationComponent, ProgressBarSpinAnimationComponent>();
            Replace<AutospinComponent, ProgressPanelAutospinComponent>();
            // AppendAs takes the game type first and the type it is added as second. Replace takes
            // the default type first.
            AppendAs<BrewfestProgressPanelComponent, ProgressPanelComponent>();
            Replace<EmotionsGameComponent, SeparateEmotionsGameComponent>();

            Remove<StickyWildWithPromoComponent>();
            Append<StickyWildComponent>();
        }
    }
}
