/*
 * Reports free spins as active while the response still lists free spins, or while a nonzero
 * free-spin total exists and no free-spins-ended event has been recorded.
 */
using BRITEVEX.Machines.Slots.Components.SlotActivitiesNotification.Utility;

namespace BRITEVEX.Machines.Slots.Components.SlotActivitiesNotification.NotificationPredicates
{
    public class IsFreespinsPredicate : ISlotActivityEvaluatorPredicate
    {
        public bool Evaluate(SlotContext slotContext, SlotActivitiesModelDto slotActivitiesModelDto)
        {
            // The && binds before the ||, so a non-empty FreeSpins list returns true even after
            // IsFreespinsEnd is set.
            return slotContext.CurrentResponse.FreeSpins.Count > 0 ||
                   slotContext.CurrentResponse.TotalFreeSpins != 0 && !slotActivitiesModelDto.IsFreespinsEnd;
        }
    }
}
