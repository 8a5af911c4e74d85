/*
 * Click animation builder that ignores its inputs and returns an EmptyIntervalAction built with 0.
 * Initialize is empty and virtual, so subclasses can add their own setup.
 */
using Evtero.Actions.Interval;

using BRITEVEX.Machines.Slots.Games.Common.MinigameSet.Contracts;

namespace BRITEVEX.Machines.Slots.Games.Common.MinigameSet
{
    public class EmptyMinigameClickAnimationBuilder : IPickerMinigameClickAnimationBuilder
    {
        public AbstractIntervalAction Build(IPickerMinigameViewHolder viewHolder, int selectedItemIndex)
        {
            return new EmptyIntervalAction(0);
        }

        public virtual void Initialize(IPickerMinigameActionInitializeContext context)
        {
        }
    }
}
