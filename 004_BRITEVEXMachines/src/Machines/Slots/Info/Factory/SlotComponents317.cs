/*
 * Configures the game 317 slot's components. Configure swaps the default action plan builder, icon
 * model, free-spin animation, start popup, icon enumerator and anticipator activator, and replaces
 * the promo sticky-wild component with a game-specific one. It then appends sounds, a scatter game
 * with its animation component, and a range bet manager config.
 */
using Autofac;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Promotions.StickyWilds;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Game317;
using Animations = BRITEVEX.Machines.Slots.Components.Animations;

namespace BRITEVEX.Machines.Slots.Info
{
    class SlotComponents317 : DefaultSlotComponents
    {
        public SlotComponents317(ComponentFactory controllerContext) : base(controllerContext)
        {
        }

        protected override void Configure()
        {
            Replace<ActionPlanBuilderComponent, RegularWildActionPlanBuilderComponent>();
            Replace<IconModelComponent, DividedIconModelComponent>();
            Replace<Animations.FreespinAnimationComponent, WitchyWinsFreespinAnimationComponent>();
            Replace<DefaultStartFreespinPopupComponent, WitchyWinsStartFreespinPopupComponent>();
            Replace<IconEnumeratorComponent, FreeSpinsTruncatedIconEnumeratorComponent>();
            Replace<AnticipatorActivatorComponent, WitchyWinsAnticipatorActivatorComponent>();
            Remove<StickyWildWithPromoComponent>();
            Append<WitchyWinsStickyWildComponent>();
            Append<FreeSpinsInfiniteSoundComponent>();
            Append<WelcomeSoundComponent>();
            Append<WitchyWinsScatterGameAnimationComponent>();
            Append<WitchyWinsScatterGameComponent>();
            // RangeBetManagerConfigComponent comes from the shared Games.Common namespace.
            Append<RangeBetManagerConfigComponent>();
        }
    }
}
