/*
 * Builds the component setup for slot 10 by overriding Configure on DefaultSlotComponents, while
 * the constructor only hands the ComponentFactory to the base. Configure makes two Remove calls
 * for popup types, four Replace calls that pair a shared type with a game type, and two Append
 * calls.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Game10;

namespace BRITEVEX.Machines.Slots.Info
{
    class SlotComponents10 : DefaultSlotComponents
    {
        public SlotComponents10(ComponentFactory controllerContext) : base(controllerContext)
        {
        }

        protected override void Configure()
        {
            Remove(typeof(Components.PopupsComponents.DefaultStartFreespinPopupComponent));

            //GiftPopupsComponent is removed from this slot
            Remove(typeof(Components.PopupsComponents.GiftPopupsComponent));

            Replace(typeof(ActionPlanBuilderComponent), typeof(RegularWildActionPlanBuilderComponent));
            Replace(typeof(IconModelComponent), typeof(DividedIconModelComponent));
            // Components.Animations resolves through the enclosing namespace to
            // BRITEVEX.Machines.Slots.Components.Animations, not through a using directive.
            Replace(typeof(Components.Animations.FreespinAnimationComponent), typeof(DeepSeekFreeSpinAnimationComponent));
            Replace(typeof(GameStateMachineComponent), typeof(DeepSeekGameStateMachineComponent));

            Append(typeof(FreeSpinsRegularSoundComponent));
            Append(typeof(LineButtonsWithSameValueOneComponent));
        }
    }
}
