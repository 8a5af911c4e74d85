/*
 * Interpolation action whose Finished result is the value UpdateDone returned on the latest
 * update, reset to false by Begin before the base begins. Update is sealed, so subclasses run the
 * interpolation step themselves through Interpolate.
 */
using System;

namespace Evtero.Actions.Interval
{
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
