/*
 * Describes the game 311 slot as edits to the default component set. Configure swaps five default
 * types for game-specific ones, removes the promo sticky-wild component and appends a
 * game-specific sticky-wild component. It then appends two sound components, a free-spins frame
 * and a free-spin recovery component.
 */
using Autofac;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.Slots.Components.Promotions.StickyWilds;
using BRITEVEX.Machines.Slots.Games.Game311;
using Animations = BRITEVEX.Machines.Slots.Components.Animations;
using DefaultStartFreespinPopupComponent=BRITEVEX.Machines.Slots.Components.PopupsComponents.DefaultStartFreespinPopupComponent;

namespace BRITEVEX.Machines.Slots.Info
{
    class SlotComponents311 : DefaultSlotComponents
    {
        public SlotComponents311(ComponentFactory controllerContext) : base(controllerContext)
        {
        }

        protected override void Configure()
        {
            // The full namespace ties this to the Components type whatever the imported game
            // namespaces contain.
            Replace<IconModelComponent, BRITEVEX.Machines.Slots.Components.DividedIconModelComponent>();
            Replace<ActionPlanBuilderComponent, GorillaGemsActionPlanBuilderComponent>();
            Replace<FiveInRowPopupComponent, FiveInRowExceptFreeSpinsPopupComponent>();

            Replace<DefaultStartFreespinPopupComponent, GorillaGemsStartFreespinPopupComponent>();
            Replace<Animations.FreespinAnimationComponent, GorillaGemsFreespinAnimationComponent>();

            Remove<StickyWildWithPromoComponent>();
            Append<GorillaGemsStickyWildComponent>();

            Append<WelcomeSoundComponent>();
            Append<FreeSpinsInfiniteSoundComponent>();
            Append<GorillaGemsFreeSpinsFrameComponent>();

            Append<GorillaGemsFreeSpinRecoveryComponent>();
        }
    }
}
