/*
 * Concrete retrigger event that passes its spin count straight to the abstract base.
 */
namespace BRITEVEX.Machines.Controllers.Events
{
	public class OnRetriggerFreeSpinEvent : RetriggerFreeSpinsEvent
	{
		public OnRetriggerFreeSpinEvent(int count)
			: base(count)
		{
		}
	}
}
