/*
 * A no-op statement that accepts an argument of any type and ignores it.
 */
using Seahawk.SDK.Statements.Contracts;
using BRITEVEX.Shared.Dev.Infrastructure.Common;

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
