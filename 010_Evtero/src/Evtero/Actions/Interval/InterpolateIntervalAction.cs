/*
 * Interpolation action that interpolates on each update and finishes once elapsed time reaches a
 * non-negative Duration. The With methods configure it and return the same instance, so setup
 * calls chain.
 */
using System;

namespace Evtero.Actions.Interval
{
	public class InterpolateIntervalAction<T> : DoneReportingInterpolateAction<T> where T : IEquatable<T>
	{
		protected new virtual bool Update(float elapsedtime, float lastupdatetime)
		{
			Interpolate(elapsedtime, lastupdatetime);
			return Duration >= 0 && elapsedtime >= Duration;
		}

		protected sealed override bool UpdateDone(float elapsedtime, float lastupdatetime)
		{
			return Update(elapsedtime, lastupdatetime);
		}

		public new InterpolateIntervalAction<T> WithParameters(float duration, T start, T end, Func<T, T, float, T> intFunc)
		{
			base.WithParameters(duration, start, end, intFunc);
			return this;
		}

		public InterpolateIntervalAction<T> WithAction(Action<T> action)
		{
			ValueChange += action;
			return this;
		}

		public new InterpolateIntervalAction<T> WithTimeFunction(Func<float, float, float, float> func)
		{
			base.WithTimeFunction(func);
			return this;
		}

		/// <summary>
		/// Wraps an easing of one argument as start + dx * easing(time); e.g. easing x * x at time
		/// 0.5 with start 0 and dx 10 gives 2.5.
		/// </summary>
		public InterpolateIntervalAction<T> WithTimeFunction(Func<float, float> easing)
		{
			base.WithTimeFunction((time, start, dx) => start + dx * easing(time));
			return this;
		}
	}
}
