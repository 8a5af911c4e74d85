/*
 * Sets up the components for slot 22 by removing the default start-free-spin popup, adding line
 * buttons and a regular free-spin sound, and swapping in the game's own reel-sound, action-plan
 * and icon-model components.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Games.Game22;


namespace BRITEVEX.Machines.Slots.Info
{
    internal class SlotComponents22 : DefaultSlotComponents
    {
        public SlotComponents22(ComponentFactory controllerContext) : base(controllerContext)
        {
        }

        protected override void Configure()
        {
            // Operates on the default component set without calling base.Configure first.
            Remove(typeof (DefaultStartFreespinPopupComponent));
            Append(typeof (FreeSpinsRegularSoundComponent));
            Append(typeof(LineButtonsComponent));
            Replace(typeof (ReelSoundModelComponent), typeof (XtravaganzaReelSoundModelComponent));
            Replace(typeof (ActionPlanBuilderComponent), typeof (XtravaganzaActionPlanBuilderComponent));
            Replace(typeof(IconModelComponent), typeof(XtravaganzaIconModelComponent));
        }
    }
}
