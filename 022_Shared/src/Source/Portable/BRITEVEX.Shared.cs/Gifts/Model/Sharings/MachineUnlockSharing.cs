/*
 * Sharing payload for an unlocked machine that carries the machine id and reports the
 * MachineUnlocked event.
 */
namespace BRITEVEX.Shared.Gifts.Model.Sharings
{
	public class MachineUnlockSharing : SharingBase
	{
		public long MachineId { get; private set; }

		public MachineUnlockSharing(long machineId)
		{
			MachineId = machineId;
		}

		public override SharingEvent Event
		{
			get { return SharingEvent.MachineUnlocked; }
		}
	}
}
