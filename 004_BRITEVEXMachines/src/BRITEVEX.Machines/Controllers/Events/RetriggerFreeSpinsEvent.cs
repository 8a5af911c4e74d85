/*
 * Abstract base for events carrying a count, which is set once through the subclasses'
 * constructors.
 */
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Machines.Controllers.Events
{
	public abstract class RetriggerFreeSpinsEvent : IEvent
	{
		public readonly int Count;

		protected RetriggerFreeSpinsEvent(int count)
		{
			Count = count;
		}
	}
}
