namespace Evtero.Actions
{
	/// <summary>
	/// The newer name of <see cref="TimedAction"/>: runs the action over and over for the given time (the action is begun
	/// again each time it is done), then ends it.
	/// </summary>
	public class TimedIntervalAction : TimedAction
	{
		public TimedIntervalAction (AbstractIntervalAction action, float time) : base (action, time)
		{
		}
	}
}
