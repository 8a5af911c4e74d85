/*
 * Edits the default slot component set for one game. It adds line buttons and a free-spins sound
 * component, swaps in specific action plan builder, bonus animation and icon model components, and
 * drops the default start-free-spin popup.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Common.Bonus;

namespace BRITEVEX.Machines.Slots.Info
{
    internal class SlotComponents17 : DefaultSlotComponents
    {
        public SlotComponents17(ComponentFactory controllerContext) : base(controllerContext)
        {
        }

        protected override void Configure()
        {
            Append(typeof(LineButtonsComponent));
            Append(typeof (FreeSpinsRegularSoundWithStatesComponent));
            // Each Replace names the default type first and its substitute second.
            Replace(typeof(ActionPlanBuilderComponent), typeof(RefactoredBonusBlinkActionBlanBuilderComponent));
            Replace(typeof(BonusAnimationComponent), typeof(SilentLoopPostBonusBlinkingAnimationComponent));
            Replace(typeof(IconModelComponent), typeof (MultiBonusIconModelComponent));
            Remove(typeof (DefaultStartFreespinPopupComponent));

        }
    }
}
