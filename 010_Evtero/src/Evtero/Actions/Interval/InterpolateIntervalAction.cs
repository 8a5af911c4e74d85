using System;

namespace Evtero.Actions.Interval
{
	/// <summary>
	/// Interpolates a value over its duration (Evtero.Actions.InterpolateAction under its newer name).
	/// </summary>
	public class InterpolateIntervalAction<T> : InterpolateAction<T> where T : IEquatable<T>
	{
		/// <summary>Sets duration, start and end values and the interpolation, keeping the newer type for its callers.</summary>
		public new InterpolateIntervalAction<T> WithParameters(float duration, T start, T end, Func<T, T, float, T> intFunc)
		{
			base.WithParameters(duration, start, end, intFunc);
			return this;
		}
	}
}
