/*
 * A DELETE_MACHINE event that records the funnel id, the delete reason and the machine name as
 * strings.
 */
using BRITEVEX.Shared.Analytics.EventStreaming.Service;
namespace BRITEVEX.Shared.Analytics.EventStreaming.Events
{
    public class DeleteMachineEvent : EventBase
    {
        //<msg_short>DELETE_MACHINE</msg_short>
        //<msg_full>The machine is deleted</msg_full>
        public string funnel_id;//<name>Funnel ID</name>

        public string delete_reason; //<name>Reason</name>

        public string machine_name; //<name>Machine Name</name>

        public DeleteMachineEvent(object funnelId, object deleteReason, object machineName)
            : base("DELETE_MACHINE")
        {
            // Each argument is converted with ToString only when it is non-null, so any of the
            // three fields can be null on the event.
            funnel_id = funnelId != null ? funnelId.ToString() : null;
            delete_reason = deleteReason != null ? deleteReason.ToString() : null;
            machine_name = machineName != null ? machineName.ToString() : null;
        }
    }
}
