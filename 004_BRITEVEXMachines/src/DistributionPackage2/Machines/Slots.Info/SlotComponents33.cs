/*
 * Builds the component setup for slot 33. It appends line buttons and the regular free-spin sound,
 * and makes three Replace calls for the icon model, action plan builder and reel sound model. It
 * also removes the start-freespin popup.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Game33;

namespace BRITEVEX.Machines.Slots.Info
{
    class SlotComponents33 : DefaultSlotComponents
    {
        public SlotComponents33(ComponentFactory controllerContext) : base(controllerContext)
        {
        }

        protected override void Configure()
        {
            // member lines
            Append(typeof (LineButtonsComponent));
            Replace(typeof(IconModelComponent), typeof(DividedIconModelComponent));

            // single sound for freeSpins
            Append(typeof(FreeSpinsRegularSoundComponent));

            // RockHistoryWildActionPlanBuilderComponent is used only by this slot; most others
            // here use RegularWildActionPlanBuilderComponent or a game-specific builder.
            Replace(typeof(ActionPlanBuilderComponent), typeof(RockHistoryWildActionPlanBuilderComponent));

            // sound for expanded wilds
            Replace(typeof(ReelSoundModelComponent), typeof(Components.Sounds.NSoundsReelSoundModelComponent));

            // there is no states in free spins
            Remove(typeof(Components.PopupsComponents.DefaultStartFreespinPopupComponent));
        }
    }
}
