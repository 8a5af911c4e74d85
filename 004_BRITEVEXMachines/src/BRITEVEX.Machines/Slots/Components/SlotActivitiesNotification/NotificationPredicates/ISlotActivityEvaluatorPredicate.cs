/*
 * Predicate that decides from the slot context and a slot activities model whether a condition
 * holds.
 */
using BRITEVEX.Machines.Slots.Components.SlotActivitiesNotification.Utility;

namespace BRITEVEX.Machines.Slots.Components.SlotActivitiesNotification.NotificationPredicates
{
    public interface ISlotActivityEvaluatorPredicate
    {
        bool Evaluate(SlotContext slotContext, SlotActivitiesModelDto slotActivitiesModelDto);
    }
}
