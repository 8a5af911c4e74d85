namespace Evtero.Actions.Interval
{
	/// <summary>
	/// Does nothing for its duration (Evtero.Actions.EmptyAction under its newer name).
	/// </summary>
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
