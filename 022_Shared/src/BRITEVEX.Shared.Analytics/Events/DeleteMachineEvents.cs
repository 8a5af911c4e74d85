using BRITEVEX.Analytics.EventStreaming.Events;
using static SYDENOR.Common.Utils.IntToStringExtensions;

namespace BRITEVEX.Shared.Analytics.Events
{
    public static class DeleteMachineEvents
    {
        public enum DeleteReasonWhy
        {
            Locked,
            Expired,
            Manually,
            Obsolete
        }
        public static EventStreaming.EventStreamEvent DeleteMachineEvent(int deleteReason, string machineName, DeleteReasonWhy deleteReasonWhy)
        {
            return ES.DeleteMachineEvent(ToStringFast(deleteReason), machineName, ToStringFast((int)deleteReasonWhy));
        }

        public static EventStreaming.EventStreamEvent DeleteMachineEndEvent(int count)
        {
            return ES.DeleteMachineEndEvent(ToStringFast(count));
        }
    }
}
