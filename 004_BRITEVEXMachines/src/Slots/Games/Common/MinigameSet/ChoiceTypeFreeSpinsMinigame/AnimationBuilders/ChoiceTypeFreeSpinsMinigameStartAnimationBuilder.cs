/*
 * Builds the opening animation for the free-spins choice minigame: one "show" state change on the
 * scene's state machine. The view holder must be a ChoiceTypeFreeSpinsMinigameViewHolder; the
 * start DTO is not read.
 */
using Evtero.Actions.Interval;
using BRITEVEX.AnimationActions.StateMachine;
using BRITEVEX.Machines.Slots.Games.Common.MinigameSet.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.MinigameSet.Dto;

namespace BRITEVEX.Machines.Slots.Games.Common.MinigameSet.ChoiceTypeFreeSpinsMinigame.AnimationBuilders
{
    public class ChoiceTypeFreeSpinsMinigameStartAnimationBuilder : IPickerMinigameStartAnimationBuilder
    {
        public AbstractIntervalAction Build(IPickerMinigameViewHolder viewHolder, PickerStartMinigameDto startMinigameDto)
        {
            var minigameViewHolder = (ChoiceTypeFreeSpinsMinigameViewHolder)viewHolder;

            // The state machine is taken lazily from GameScene, which InitializeViewItems must
            // already have set.
            return new ChangeStateAction("show", () => minigameViewHolder.GameScene.StateMachine, false);
        }

        public virtual void Initialize(IPickerMinigameActionInitializeContext context)
        {
            
        }
    }
}
