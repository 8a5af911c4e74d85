using System;

namespace Evtero.Actions.Interval
{
	/// <summary>
	/// Interpolates a value over its duration (Evtero.Actions.InterpolateAction under its newer name), in the newer
	/// form: Update interpolates and returns true once the duration has passed (a negative duration never passes).
	/// </summary>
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

		/// <summary>Sets duration, start and end values and the interpolation, keeping the newer type for its callers.</summary>
		public new InterpolateIntervalAction<T> WithParameters(float duration, T start, T end, Func<T, T, float, T> intFunc)
		{
			base.WithParameters(duration, start, end, intFunc);
			return this;
		}

		/// <summary>Calls the action with each value the interpolation reaches.</summary>
		public InterpolateIntervalAction<T> WithAction(Action<T> action)
		{
			ValueChange += action;
			return this;
		}

		/// <summary>Sets the time function, keeping the newer type for its callers.</summary>
		public new InterpolateIntervalAction<T> WithTimeFunction(Func<float, float, float, float> func)
		{
			base.WithTimeFunction(func);
			return this;
		}

		/// <summary>Sets the easing of the elapsed part of the duration (0..1 to 0..1).</summary>
		public InterpolateIntervalAction<T> WithTimeFunction(Func<float, float> easing)
		{
			base.WithTimeFunction((time, start, dx) => start + dx * easing(time));
			return this;
		}
	}
}
