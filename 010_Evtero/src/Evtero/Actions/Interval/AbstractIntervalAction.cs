namespace Evtero.Actions.Interval
{
	/// <summary>
	/// Interval action of the newer engine layout: Update returns true once the action is done. Without a
	/// duration it runs until then; with one (Duration / WithDuration) it also finishes when that time passes.
	/// </summary>
	public abstract class AbstractIntervalAction : DoneReportingIntervalAction
	{
		protected new abstract bool Update(float elapsedtime, float lastupdatetime);

		protected sealed override bool UpdateDone(float elapsedtime, float lastupdatetime)
		{
			return Update(elapsedtime, lastupdatetime);
		}
	}
}
