/*
 * Builds the animation that plays after the server answers a free-spins choice. The chosen button
 * plays its "win" state and every other button switches to "dim", either together or one after
 * another. Then comes a fixed delay, and the sequence ends by waiting on the scene's "hide" state.
 * The view holder passed in must be a ChoiceTypeFreeSpinsMinigameViewHolder, or the cast throws.
 */
using System.Linq;
using Evtero.Actions.Interval;
using Evtero.Ext;
using BRITEVEX.AnimationActions;
using BRITEVEX.AnimationActions.StateMachine;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.MinigameSet.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.MinigameSet.Dto;

namespace BRITEVEX.Machines.Slots.Games.Common.MinigameSet.ChoiceTypeFreeSpinsMinigame.AnimationBuilders
{
    public class ChoiceTypeFreeSpinsMinigameResponseAnimationBuilder : IPickerMinigameResponseAnimationBuilder
    {
        private readonly int _dimStateDelay;
        private readonly bool _isParalelDimAndWin;

        public ChoiceTypeFreeSpinsMinigameResponseAnimationBuilder(int dimStateDelay, bool isParalelDimAndWin)
        {
            _dimStateDelay = dimStateDelay;
            _isParalelDimAndWin = isParalelDimAndWin;
        }

        public AbstractIntervalAction Build(IPickerMinigameViewHolder viewHolder, PickerClickMinigameDto clickMinigameDto)
        {
            var minigameViewHolder = (ChoiceTypeFreeSpinsMinigameViewHolder) viewHolder;

            IActionBuilder actionBuilder = SeriesActionBuilder.CreateActionBuilder();
            // With the parallel flag set, the win wait and all dim changes start at once.
            // Otherwise the win state finishes before each button is dimmed in turn.
            IActionBuilder subActionBuilder = _isParalelDimAndWin
                                                  ? ParallelActionBuilder.CreateActionBuilder()
                                                  : SeriesActionBuilder.CreateActionBuilder();
            // The button actions go into the sub-builder, so its series or parallel mode decides
            // how they run.
            actionBuilder.Add(BuildButtonsAnimation(minigameViewHolder, subActionBuilder, clickMinigameDto));
            actionBuilder.Add(subActionBuilder.Build());

            actionBuilder.Add(new DelayAction(_dimStateDelay));

            // The state machine is read through a lambda when the action runs, not when it is
            // built.
            actionBuilder.Add(new WaitStateAction("hide", new StateMachineSource(() => minigameViewHolder.GameScene.StateMachine)));

            return actionBuilder.Build();
        }

        protected virtual AbstractIntervalAction BuildButtonsAnimation(IPickerMinigameViewHolder viewHolder, IActionBuilder actionBuilder, PickerClickMinigameDto clickMinigameDto)
        {
            var minigameViewHolder = (ChoiceTypeFreeSpinsMinigameViewHolder) viewHolder;

            // SelectedItemIndex indexes Buttons directly, so an index outside the array throws
            // here.
            var winButton = minigameViewHolder.Buttons[clickMinigameDto.SelectedItemIndex];

            // Keeps every button except the chosen one. For example, with three buttons and index
            // 1, buttons 0 and 2 are dimmed.
            var restButtons = minigameViewHolder.Buttons.Where((button, index) => index != clickMinigameDto.SelectedItemIndex).ToArrayOrSelf();

            actionBuilder.Add(new WaitStateAction("win", new StateMachineSource(() => winButton.StateMachine)));

            foreach (var button in restButtons)
            {
                actionBuilder.Add(new ChangeStateAction("dim", () => button.StateMachine, false));
            }

            return actionBuilder.Build();
        }

        public void Initialize(IPickerMinigameActionInitializeContext context)
        {
        }
    }
}
