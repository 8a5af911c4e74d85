/*
 * Adapts game 49 by appending state-driven free-spin sound and line buttons, swapping in
 * CashCreatures action planning and an alternating reel sound model, and removing the default
 * start-free-spins popup.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Games.Game49;

namespace BRITEVEX.Machines.Slots.Info
{
    class SlotComponents49 : DefaultSlotComponents
    {
        protected override void Configure()
        {
            Append(typeof(FreeSpinsRegularSoundWithStatesComponent));
            Append(typeof(LineButtonsComponent));
            Replace(typeof(ActionPlanBuilderComponent), typeof(CashCreaturesActionPlanBuilderComponent));
            Replace(typeof (ReelSoundModelComponent), typeof(AlternatingReelSoundModelComponent));
            // The popup is removed without a replacement, so this override configures no
            // start-free-spins popup component.
            Remove(typeof(DefaultStartFreespinPopupComponent));
        }

        public SlotComponents49(ComponentFactory controllerContext)
            : base(controllerContext)
        {
        }
    }
}
