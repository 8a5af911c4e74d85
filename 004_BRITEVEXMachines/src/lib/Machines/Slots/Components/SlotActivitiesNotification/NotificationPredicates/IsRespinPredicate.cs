/*
 * Reports respins as active when the remaining respin count is positive.
 */
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.SlotActivitiesNotification.Utility;

namespace BRITEVEX.Machines.Slots.Components.SlotActivitiesNotification.NotificationPredicates
{
    public class IsRespinPredicate : ISlotActivityEvaluatorPredicate
    {
        public bool Evaluate(SlotContext slotContext, SlotActivitiesModelDto slotActivitiesModelDto)
        {
            // The CURRENT value of the RESPIN feature state is used first; when GetFeatureState
            // returns null, the ?? falls back to RespinCount.
            return ((slotContext.CurrentResponse.GetFeatureState("RESPIN")?
                         .GetFeatureStateValue("CURRENT", System.Convert.ToInt32) ??
                     slotContext.CurrentResponse.RespinCount) > 0);
        }
    }
}
