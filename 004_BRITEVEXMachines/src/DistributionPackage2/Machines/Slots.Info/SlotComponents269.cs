/*
 * Builds the component setup for slot 269. It appends three types, the infinite free-spin sound
 * and two TalesAndFables scatter types, then makes five Replace calls. The Remove of the
 * start-freespin popup comes last.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Game269;

namespace BRITEVEX.Machines.Slots.Info
{
    class SlotComponents269 : DefaultSlotComponents
    {
        public SlotComponents269(ComponentFactory controllerContext) : base(controllerContext)
        {
        }

        protected override void Configure()
        {
            // Slots 10, 12, 26, 33, 256 and 265 append FreeSpinsRegularSoundComponent; this slot
            // appends FreeSpinsInfiniteSoundComponent.
            Append(typeof (FreeSpinsInfiniteSoundComponent));
            Append(typeof (TalesAndFablesScatterAnimationComponent));
            Append(typeof (TalesAndFablesScatterMinigameComponent));
            // BonusBlinkActionBlanBuilderComponent is named as spelled here; a corrected spelling
            // would not compile unless a type of that name exists.
            Replace(typeof (ActionPlanBuilderComponent), typeof (BonusBlinkActionBlanBuilderComponent));
            Replace(typeof (Components.BottomPanelComponents.DefaultBottomPanelComponent), typeof (ScatterBottomPanelComponent));
            Replace(typeof (IconModelComponent), typeof (TalesAndFablesIconModelComponent));
            Replace(typeof (ReelSoundModelComponent), typeof (AlternatingReelSoundModelComponent));
            Replace(typeof (AnticipatorActivatorComponent), typeof (TalesAndFablesAnticipatorActivatorComponent));
            Remove(typeof(Components.PopupsComponents.DefaultStartFreespinPopupComponent));
        }
    }
}
