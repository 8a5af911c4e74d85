/*
 * Empty action for this namespace, with or without a duration.
 */
namespace Evtero.Actions.Interval
{
	public class EmptyIntervalAction : EmptyAction
	{
		public EmptyIntervalAction()
		{
		}

		public EmptyIntervalAction(float duration) : base(duration)
		{
		}
	}
}
