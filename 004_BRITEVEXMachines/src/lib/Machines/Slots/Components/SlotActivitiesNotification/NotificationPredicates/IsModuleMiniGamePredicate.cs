/*
 * Passes through the model's module mini-game flag, which the component keeps from the mini-game
 * service's active and finished messages.
 */
using BRITEVEX.Machines.Slots.Components.SlotActivitiesNotification.Utility;

namespace BRITEVEX.Machines.Slots.Components.SlotActivitiesNotification.NotificationPredicates
{
    public class IsModuleMiniGamePredicate : ISlotActivityEvaluatorPredicate
    {
        public bool Evaluate(SlotContext slotContext, SlotActivitiesModelDto slotActivitiesModelDto)
        {
            return slotActivitiesModelDto.HasModuleMiniGame;
        }
    }
}
