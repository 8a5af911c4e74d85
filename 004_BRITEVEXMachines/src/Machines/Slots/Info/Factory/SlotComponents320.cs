/*
 * Configures the game 320 slot. Configure appends game-specific draw order, sticky-wild,
 * minimum-bet-on-start, secret icon and welcome sound components. It uses AppendAs to add a
 * free-spin sound and a minigame under the shared FreeSpinsLowSound and FreeSpinMinigame types. It
 * also swaps the default anticipator activator, popups, bottom panel, balance, icon model, icon
 * enumerator, action plan builder and spin animations.
 */
using Autofac;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.Slots.Components.Promotions.StickyWilds;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Game320;
using Animations = BRITEVEX.Machines.Slots.Components.Animations;

namespace BRITEVEX.Machines.Slots.Info
{
    class SlotComponents320 : DefaultSlotComponents
    {
        public SlotComponents320(ComponentFactory controllerContext) : base(controllerContext)
        {
        }

        protected override void Configure()
        {
            Append<MagicTrixieIconsDrawOrderComponent>();
            // AppendAs takes the game type first and the shared type it is appended as second.
            AppendAs<MagicTrixieFreeSpinSoundComponent, FreeSpinsLowSoundComponent>();
            Remove<StickyWildWithPromoComponent>();
            Append<MagicTrixieStickyWildComponent>();
            Append<OnStartMinBetComponent>();
            Append<WelcomeSoundComponent>();
            // The replacement is written with its full namespace because this file does not import
            // ReferenceAnticipators.
            Replace<AnticipatorActivatorComponent, BRITEVEX.Machines.Slots.Components.ReferenceAnticipators.ReferenceAnticipatorsActivatorComponent>();
            Replace<MegaWinPopupComponent, MagicTrixieMegaWinPopupComponent>();
            Replace<FiveInRowPopupComponent, MagicTrixieFiveInRowPopupComponent>();
            Replace<DefaultBottomPanelComponent, MagicTrixieBottomPanelComponent>();
            Replace<BalanceComponent, MagicTrixieBalanceComponent>();
            Append<MagicTrixieSecretIconComponent>();
            AppendAs<MagicTrixieFreeSpinMiniGameComponent, FreeSpinMinigameComponent>();
            Replace<IconModelComponent, DividedIconModelComponent>();
            Replace<ActionPlanBuilderComponent, RegularWildActionPlanBuilderComponent>();
            Replace<IconEnumeratorComponent, MagicTrixieIconEnumeratorComponent>();
            Replace<ActionPlanBuilderComponent, MagicTrixieActionPlanBuilderComponent>();
            Replace<Animations.RegularSpinAnimationComponent, MagicTrixieRegularSpinAnimationComponent>();
            Replace<Animations.FreespinAnimationComponent, MagicTrixieFreeSpinAnimationComponent>();
        }
    }
}
