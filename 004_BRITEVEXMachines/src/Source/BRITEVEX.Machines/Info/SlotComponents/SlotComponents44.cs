/*
 * Adjusts the default component set for game 44 by adding line buttons and free-spin sound,
 * swapping in TempleRush action planning, icon model and bonus start, and dropping the default
 * start-free-spins popup.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Games.Game44;

namespace BRITEVEX.Machines.Slots.Info
{
    class SlotComponents44 : DefaultSlotComponents
    {
        protected override void Configure()
        {
            // The default configuration runs first, so each Append, Replace and Remove below edits
            // the set it produced.
            base.Configure();
            Append(typeof(LineButtonsComponent));
            Append(typeof(FreeSpinsRegularSoundComponent));
            Replace(typeof (ActionPlanBuilderComponent), typeof(TempleRushActionPlanBuilderComponent));
            Replace(typeof(IconModelComponent), typeof(TemplRushIconModelComponent));
            Replace(typeof(StartBonusGameComponent), typeof(TempleRushStartBonusComponent));
            Remove(typeof(DefaultStartFreespinPopupComponent));
        }

        public SlotComponents44(ComponentFactory controllerContext)
            : base(controllerContext)
        {
        }
    }
}
