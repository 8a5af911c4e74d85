namespace Evtero.Actions.Interval
{
	/// <summary>
	/// Interval action of the newer engine layout: Update returns true once the action is done. Unless a subclass
	/// says otherwise, it is done when its duration has passed (a negative duration never passes).
	/// </summary>
	public abstract class AbstractIntervalAction : DoneReportingIntervalAction
	{
		protected new virtual bool Update(float elapsedtime, float lastupdatetime)
		{
			return Duration >= 0 && elapsedtime >= Duration;
		}

		protected sealed override bool UpdateDone(float elapsedtime, float lastupdatetime)
		{
			return Update(elapsedtime, lastupdatetime);
		}
	}
}
