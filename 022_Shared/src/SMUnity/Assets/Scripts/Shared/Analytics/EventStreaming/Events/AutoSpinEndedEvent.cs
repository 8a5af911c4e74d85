/*
 * Event sent when an auto-spin run ends, carrying the machine, the selected and completed spin
 * counts, and the finish reason as strings; null arguments stay null.
 */
using BRITEVEX.Shared.Analytics.EventStreaming;

using BRITEVEX.Shared.Analytics.EventStreaming.Service;
namespace BRITEVEX.Shared.Analytics.EventStreaming.Events
{
    public class AutoSpinEndedEvent : EventBase
    {
        public string machine_id;
        public string spins_selected;
        public string spins_done;
        public string spins_finish_reason;

        public AutoSpinEndedEvent(object machineId, object spinsSelected, object spinsDone, object spinsFinishReason) : base("AUTO_SPIN_ENDED")
        {
            this.machine_id = machineId != null ? machineId.ToString() : null;
            this.spins_selected = spinsSelected != null ? spinsSelected.ToString() : null;
            this.spins_done = spinsDone != null ? spinsDone.ToString() : null;
            this.spins_finish_reason = spinsFinishReason != null ? spinsFinishReason.ToString() : null;
        }

        /// <summary>
        /// This typed overload takes machineId last but passes it first. For example, (25, 10,
        /// reason, 7) gives machine_id "7", spins_selected "25", spins_done "10" and the reason's
        /// enum name.
        /// </summary>
        public AutoSpinEndedEvent(int spinsSelected, int spinsDone, AutoSpinsFinishReason spinsFinishReason, int machineId) : this(machineId.ToString(),
            (object) spinsSelected.ToString(), (object) spinsDone.ToString(), (object) spinsFinishReason.ToString())
        {
        }
    }
}
