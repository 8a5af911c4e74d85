/*
 * Interval action that stores the result of UpdateDone on each update and reports it from
 * Finished. Begin clears the stored flag first, so a restarted action does not start out done.
 */
namespace Evtero.Actions.Interval
{
	public abstract class DoneReportingIntervalAction : Evtero.Actions.AbstractIntervalAction
	{
		private bool _done;

		public override void Begin()
		{
			_done = false;
			base.Begin();
		}

		protected sealed override void Update(float elapsedtime, float lastupdatetime)
		{
			_done = UpdateDone(elapsedtime, lastupdatetime);
		}

		protected abstract bool UpdateDone(float elapsedtime, float lastupdatetime);

		protected override bool Finished()
		{
			return _done;
		}
	}
}
