/*
 * Edits the default slot component set for this game. It adds a sound helper, line buttons and a
 * scatter minigame, and removes the default start-free-spin popup. It also replaces the icon
 * model, icon render object, reel sound model and action plan builder with game-specific or
 * bonus-blink versions.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Game29;

namespace BRITEVEX.Machines.Slots.Info
{
    internal class SlotComponents29 : DefaultSlotComponents
    {
        public SlotComponents29(ComponentFactory controllerContext) : base(controllerContext)
        {
        }

        protected override void Configure()
        {
            Append(typeof(StarsStarletsSoundHelperComponent));
            Append(typeof(LineButtonsWithSameValueOneComponent));
            Append(typeof(StarsStarletsScatterMinigameComponent));
            Remove(typeof(DefaultStartFreespinPopupComponent));

            Replace(typeof (IconModelComponent), typeof (StarsStarletsIconModelComponent));
            Replace(typeof (IconRenderObjectComponent), typeof (StarsStarletsIconRenderObjectComponent));
            Replace(typeof (ReelSoundModelComponent), typeof(StarsStarletsReelSoundModelComponent));
            Replace(typeof (ActionPlanBuilderComponent), typeof (BonusBlinkActionBlanBuilderComponent));
        }
    }
}
