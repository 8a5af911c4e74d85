/*
 * Builds the start animation of a picker minigame on its view holder from a start DTO; Initialize
 * supplies the action context.
 */
using Evtero.Actions.Interval;
using BRITEVEX.Machines.Slots.Games.Common.MinigameSet.Dto;

namespace BRITEVEX.Machines.Slots.Games.Common.MinigameSet.Contracts
{
    public interface IPickerMinigameStartAnimationBuilder
    {
        AbstractIntervalAction Build(IPickerMinigameViewHolder viewHolder, PickerStartMinigameDto startMinigameDto);

        void Initialize(IPickerMinigameActionInitializeContext context);
    }
}
