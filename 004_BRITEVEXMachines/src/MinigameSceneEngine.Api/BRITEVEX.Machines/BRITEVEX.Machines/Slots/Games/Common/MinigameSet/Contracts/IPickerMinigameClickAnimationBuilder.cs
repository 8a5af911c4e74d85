/*
 * Builds the click animation for the selected item index on a view holder; Initialize supplies the
 * action context.
 */
using Evtero.Actions.Interval;

namespace BRITEVEX.Machines.Slots.Games.Common.MinigameSet.Contracts
{
    public interface IPickerMinigameClickAnimationBuilder
    {
        AbstractIntervalAction Build(IPickerMinigameViewHolder viewHolder,  int selectedItemIndex);

        void Initialize(IPickerMinigameActionInitializeContext context);
    }
}
