/*
 * Reports that popups are still pending whenever the shared activity model has not yet been marked
 * as having finished all popups.
 */
using BRITEVEX.Machines.Slots.Components.SlotActivitiesNotification.Utility;

namespace BRITEVEX.Machines.Slots.Components.SlotActivitiesNotification.NotificationPredicates
{
    public class AreAnyPopupsLeftPredicate : ISlotActivityEvaluatorPredicate
    {
        public bool Evaluate(SlotContext slotContext, SlotActivitiesModelDto slotActivitiesModelDto)
        {
            return !slotActivitiesModelDto.AllPopupsFinished;
        }
    }
}
