/*
 * Builds analytics events for deleting machines: one per machine, with its numeric reason, its
 * name and the reason kind, and one end event that carries a count.
 */
using BRITEVEX.Analytics.EventStreaming.Events;
using static SYDENOR.Common.Utils.IntToStringExtensions;

namespace BRITEVEX.Shared.Analytics.Events
{
    public static class DeleteMachineEvents
    {
        /// <summary>
        /// These values are sent by position, not by name: Locked is 0, Expired 1, Manually 2 and
        /// Obsolete 3.
        /// </summary>
        public enum DeleteReasonWhy
        {
            Locked,
            Expired,
            Manually,
            Obsolete
        }
        public static global::EventStreaming.EventStreamEvent DeleteMachineEvent(int deleteReason, string machineName, DeleteReasonWhy deleteReasonWhy)
        {
            return ES.DeleteMachineEvent(deleteReason.ToStringFast(), machineName, ((int) deleteReasonWhy).ToStringFast());
        }

        public static global::EventStreaming.EventStreamEvent DeleteMachineEndEvent(int count)
        {
            return ES.DeleteMachineEndEvent(count.ToStringFast());
        }
    }
}
