using System;

namespace Evtero.Actions.Interval
{
	/// <summary>
	/// Carries the newer "Update returns done" form over Evtero.Actions' interpolation, as DoneReportingIntervalAction
	/// does over the plain interval action: the frame's Update is sealed here, interpolates the value and keeps
	/// UpdateDone's answer, and the action finishes once UpdateDone has reported done.
	/// </summary>
	public abstract class DoneReportingInterpolateAction<T> : InterpolateAction<T> where T : IEquatable<T>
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

		/// <summary>Moves the value to where the interpolation is at elapsedtime.</summary>
		protected void Interpolate(float elapsedtime, float lastupdatetime)
		{
			base.Update(elapsedtime, lastupdatetime);
		}

		protected abstract bool UpdateDone(float elapsedtime, float lastupdatetime);

		protected override bool Finished()
		{
			return _done;
		}
	}
}
