/*
 * Lifecycle events of an Android activity, exposed for subscribers; Created and StateSaved pass a
 * Bundle, and Resulted passes an int, a Result and an Intent.
 */
using System;
using Android.Content;
using Android.OS;
using Android.App;

namespace Facebook.Android
{
	/// <summary>
    /// For exposing Activity Lifecycle events.
    /// </summary>
	public interface IActivityLifecycle
	{
		event Action <Bundle> Created;
		event Action Stopped;
		event Action Resumed;
		event Action Paused;
		event Action Destroyed;
		event Action<int, Result, Intent> Resulted;
		event Action<Bundle> StateSaved;
	}
}
