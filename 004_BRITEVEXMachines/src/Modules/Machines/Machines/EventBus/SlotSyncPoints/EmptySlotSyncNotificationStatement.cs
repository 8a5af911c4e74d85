using Seahawk.SDK.Statements.Contracts;

namespace BRITEVEX.Machines.EventBus.SlotSyncPoints
{
	public class EmptySlotSyncNotificationStatement<TArgType> : ISingleArgStatement<TArgType>
	{
		public void Execute(TArgType args)
		{
			// do nothing
		}
	}
}
