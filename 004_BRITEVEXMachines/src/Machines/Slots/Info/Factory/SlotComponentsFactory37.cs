/*
 * Configures the game 37 slot with the Type-based overloads of Append, Remove and Replace rather
 * than the generic ones the other slots use. Configure adds line buttons and removes the default
 * start free-spin popup. It swaps the free-spin, regular-spin and bonus animations, the icon
 * model, reel sound model, wild activator and five-in-a-row popup for game-specific or shared
 * variants.
 */
using Autofac;
using BRITEVEX.Machines.Common;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.ControlsComponents.Panels.Bonus;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.Slots.Games.Game37.Animations;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Game37;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.GiftPopups;
using BRITEVEX.Machines.Slots.Components.Promotions;
using BRITEVEX.Machines.Slots.Components.Promotions.StickyWilds;
using Components = BRITEVEX.Machines.Slots.Components;
using Game37 = BRITEVEX.Machines.Slots.Games.Game37;

namespace BRITEVEX.Machines.Slots.Info
{
    class SlotComponents37 : DefaultSlotComponents
    {
        public SlotComponents37(ComponentFactory controllerContext) : base(controllerContext)
        {
        }

        protected override void Configure()
        {
            Append(typeof(LineButtonsComponent));

            Remove(typeof(DefaultStartFreespinPopupComponent));

            Replace(typeof(FreespinAnimationComponent), typeof(SportsFeverFreespinAnimationComponent));

            Replace(typeof(RegularSpinAnimationComponent), typeof(SportsFeverRegularSpinAnimationComponent));

            Replace(typeof(BonusAnimationComponent), typeof(SportsFeverBonusAnimationComponent));

            // This swap and the wild activator swap below match the ones the game 45 slot makes
            // with MultiBonusIconModelComponent and RenderTargetWildActivatorComponent.
            Replace(typeof(IconModelComponent), typeof(MultiBonusIconModelComponent));

            Replace(typeof(ReelSoundModelComponent), typeof(SportsFeverReelSoundModelComponent));

            Replace(typeof(WildActivatorComponent), typeof(RenderTargetWildActivatorComponent));

            Replace(typeof(FiveInRowPopupComponent), typeof(SportsFeverFiveInRowPopupComponent));
        }
    }
}
