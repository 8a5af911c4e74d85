/*
 * Builds the animation for a click result DTO on the view holder; Initialize hands over the event
 * dispatcher and promotion provider.
 */
using Evtero.Actions.Interval;
using BRITEVEX.Machines.Slots.Games.Common.MinigameSet.Dto;

namespace BRITEVEX.Machines.Slots.Games.Common.MinigameSet.Contracts
{
    public interface IPickerMinigameResponseAnimationBuilder
    {
        AbstractIntervalAction Build(IPickerMinigameViewHolder viewHolder, PickerClickMinigameDto clickMinigameDto);

        void Initialize(IPickerMinigameActionInitializeContext context);
    }
}
