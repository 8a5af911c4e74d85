/*
 * Interval action that finishes once elapsed time reaches a non-negative Duration, while a
 * negative Duration never finishes. Subclasses override the new Update, which the sealed
 * UpdateDone calls.
 */
namespace Evtero.Actions.Interval
{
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
