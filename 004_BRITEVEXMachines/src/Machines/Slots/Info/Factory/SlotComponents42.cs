/*
 * Sets up the game 42 slot. Configure appends a free-spins sound with states, a line-buttons
 * variant, a scatter component and a sword indicator, and removes the default start free-spin
 * popup. It swaps the icon model, emotions, end popup, free-spin indicator, balance, bottom panel
 * and gift popups for game-specific types. Its last four calls swap the default spin, free-spin,
 * bonus and scatter animations.
 */
using Autofac;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.GiftPopups;
using BRITEVEX.Machines.Slots.Games.Game42;
using BRITEVEX.Machines.Slots.Components.Actions.Animations;
using Animations = BRITEVEX.Machines.Slots.Components.Animations;
using ScatterAnimationComponent = BRITEVEX.Machines.Slots.Components.Actions.Animations.ScatterAnimationComponent;

namespace BRITEVEX.Machines.Slots.Info
{
    class SlotComponents42 : DefaultSlotComponents
    {
        public SlotComponents42(ComponentFactory controllerContext) : base(controllerContext)
        {
        }

        protected override void Configure()
        {
            Append<FreeSpinsRegularSoundWithStatesComponent>();
            Append<LineButtonsWithSameValueOneComponent>();
            Append<CamelotScatterComponent>();
            Append<CamelotSwordIndicatorComponent>();

            Remove<DefaultStartFreespinPopupComponent>();

            Replace<IconModelComponent, DividedIconModelComponent>();
            Replace<EmotionsGameComponent, CamelotEmotionsComponent>();
            Replace<EndFreespinPopupComponent, CamelotEndFreeSpinPopupComponent>();
            Replace<FreeSpinsIndicatorComponent, CamelotFreeSpinIndicatorComponent>();
            Replace<BalanceComponent, CamelotBalanceComponent>();
            Replace<DefaultBottomPanelComponent, CamelotBottomPanelComponent>();
            Replace<GiftPopupsComponent, CamelotGiftPopupsComponents>();
            // The default animation types are named through the Animations alias. The replacements
            // resolve unqualified through the Actions.Animations or Game42 imports, and the
            // ScatterAnimationComponent alias fixes which scatter type the last swap uses.
            Replace<Animations.RegularSpinAnimationComponent, RegularSpinAnimationComponent>();
            Replace<Animations.FreespinAnimationComponent, FreespinAnimationComponent>();
            Replace<Animations.BonusAnimationComponent, BonusAnimationComponent>();
            Replace<Animations.ScatterAnimationComponent, ScatterAnimationComponent>();
        }
    }
}
