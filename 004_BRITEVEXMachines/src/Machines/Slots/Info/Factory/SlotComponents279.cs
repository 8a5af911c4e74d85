/*
 * Describes how the game 279 slot's component set differs from the one DefaultSlotComponents
 * provides. Configure appends one free-spin sound component and then swaps eight default component
 * types for game-specific or shared ones. The constructor only passes the ComponentFactory on to
 * the base.
 */
using Autofac;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.GiftPopups;
using BRITEVEX.Machines.Slots.Components.Sounds;
using BRITEVEX.Machines.Slots.Games.Game279;
using BRITEVEX.Machines.Slots.Components.Actions.Animations;
using Animations = BRITEVEX.Machines.Slots.Components.Animations;
using ScatterAnimationComponent = BRITEVEX.Machines.Slots.Components.Actions.Animations.ScatterAnimationComponent;

namespace BRITEVEX.Machines.Slots.Info
{
    class SlotComponents279 : DefaultSlotComponents
    {
        public SlotComponents279(ComponentFactory controllerContext) : base(controllerContext)
        {
        }

        protected override void Configure()
        {
            Append<ImmortalWinsFreeSpinSoundComponent>();
            Replace<GiftPopupsComponent, ImmortalWinsGiftPopupsComponent>();
            Replace<IconEnumeratorComponent, FreeSpinsTruncatedIconEnumeratorComponent>();
            Replace<DefaultStartFreespinPopupComponent, AdditionalStartFreespinPopupComponent>();
            Replace<ReelSoundModelComponent, NSoundsReelSoundModelComponent>();
            // The four animation swaps name the default types through the Animations alias. The
            // replacement types resolve unqualified through the Actions.Animations or Game279
            // imports. The ScatterAnimationComponent alias fixes which scatter type the last swap
            // uses.
            Replace<Animations.RegularSpinAnimationComponent, RegularSpinAnimationComponent>();
            Replace<Animations.FreespinAnimationComponent, FreespinAnimationComponent>();
            Replace<Animations.BonusAnimationComponent, BonusAnimationComponent>();
            Replace<Animations.ScatterAnimationComponent, ScatterAnimationComponent>();
        }
    }
}
