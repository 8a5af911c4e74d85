namespace Evtero.Actions.Interval
{
	/// <summary>
	/// Carries the newer "Update returns done" form over Evtero.Actions' interval action: the frame's Update is
	/// sealed here and its answer kept, and the action finishes once UpdateDone has reported done.
	/// </summary>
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
