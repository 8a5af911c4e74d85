/*
 * Timed action over an interval action; it only forwards both constructor arguments.
 */
namespace Evtero.Actions
{
	public class TimedIntervalAction : TimedAction
	{
		public TimedIntervalAction (AbstractIntervalAction action, float time) : base (action, time)
		{
		}
	}
}
