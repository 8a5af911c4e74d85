/*
 * Event sent when an auto-spin run starts, with the machine id and selected spin count as strings;
 * null arguments stay null.
 */
using BRITEVEX.Shared.Analytics.EventStreaming;

using BRITEVEX.Shared.Analytics.EventStreaming.Service;
namespace BRITEVEX.Shared.Analytics.EventStreaming.Events
{
    public class AutoSpinStartedEvent : EventBase
    {
        public string machine_id;
        public string spins_selected;

        public AutoSpinStartedEvent(object machineId, object spinsSelected) : base("AUTO_SPIN_STARTED")
        {
            this.machine_id = machineId != null ? machineId.ToString() : null;
            this.spins_selected = spinsSelected != null ? spinsSelected.ToString() : null;
        }

        /// <summary>
        /// The arguments are swapped here: (50, 3) gives spins_selected "50" and machine_id "3".
        /// </summary>
        public AutoSpinStartedEvent(int spinsSelected, int machineId) : this(machineId.ToString(),
            (object) spinsSelected.ToString())
        {
        }
    }
}
