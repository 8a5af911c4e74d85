using System;

namespace Evtero.Actions.Interval
{
	/// <summary>
	/// Interpolates a value over its duration (Evtero.Actions.InterpolateAction under its newer name).
	/// </summary>
	public class InterpolateIntervalAction<T> : InterpolateAction<T> where T : IEquatable<T>
	{
	}
}
