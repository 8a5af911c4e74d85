/*
 * Overrides Configure for one game. It appends line buttons, removes the default free-spin start
 * popup, replaces the action plan builder with a regular-wild variant, and gives the reel sound
 * model, anticipator, icon model and free-spin animation alternating or game variants.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Game39;

namespace BRITEVEX.Machines.Slots.Info
 {
    internal class SlotComponents39 : DefaultSlotComponents
    {
        public SlotComponents39(ComponentFactory controllerContext) : base(controllerContext)
        {
        }

        protected override void Configure()
        {
            Append(typeof(LineButtonsComponent));
            Remove(typeof(DefaultStartFreespinPopupComponent));
            Replace(typeof(ActionPlanBuilderComponent), typeof(RegularWildActionPlanBuilderComponent));
            // The alternating reel sound model also replaces the same base type in another game in
            // this document.
            Replace(typeof(ReelSoundModelComponent), typeof(AlternatingReelSoundModelComponent));
            Replace(typeof(AnticipatorActivatorComponent), typeof(AroundTheWorldAnticipatorActivatorComponent));
            Replace(typeof(IconModelComponent), typeof(AroundTheWorldIconModelComponent));
           Replace(typeof(FreespinAnimationComponent), typeof(AroundTheWorldFreeSpinAnimationComponent));
        }
    }
}
