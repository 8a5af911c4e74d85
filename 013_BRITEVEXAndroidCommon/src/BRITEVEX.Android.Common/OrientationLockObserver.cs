/*
 * Keeps an activity's requested orientation in step with the system auto-rotate setting. The
 * constructor saves the activity's original requested orientation and reads the setting. It then
 * registers this object with the content resolver for changes to the setting and hooks the
 * activity's Starting and Destroying events. OnChange reapplies the orientation only when the
 * locked state flips, and Starting reapplies it on every start. While rotation is unlocked the
 * saved orientation is restored; while it is locked, a landscape variant is chosen.
 */
using Android.Content.PM;
using Android.Database;
using Android.OS;
using Android.Provider;
using Evtero.Android;
using XLog;

namespace BRITEVEX.Android.Common
{
	public class OrientationLockObserver : ContentObserver
	{
		private static readonly Logger Log = LogManager.Default.GetLogger("OrientationLockObserver");

		private readonly AndroidActivity _activity;
		private readonly ScreenOrientation _defaultRequestedOrientation;
		/// <summary>
		/// True when the auto-rotate setting is off; OnChange updates it and
		/// GetRequestedOrientation reads it.
		/// </summary>
		private bool _isOrientationLocked;

		public OrientationLockObserver(Handler handler, AndroidActivity activity)
			: base(handler)
		{
			_activity = activity;
			_defaultRequestedOrientation = activity.RequestedOrientation;

			// The setting defaults to 1 when it is absent, so a missing value counts as unlocked
			// and any other value, such as 0, counts as locked.
			_isOrientationLocked = Settings.System.GetInt(
				activity.ContentResolver,
				Settings.System.AccelerometerRotation,
				1)
				!= 1;

			activity.ContentResolver.RegisterContentObserver(Settings.System.GetUriFor(Settings.System.AccelerometerRotation), true, this);

			Log.Info(string.Format("Initial IsOrientationLocked = {0}, RequestedOrientation = {1})", _isOrientationLocked, _defaultRequestedOrientation));

			_activity.Starting += OnActivityStarting;
			_activity.Destroying += OnActivityDestroying;
		}

		private void OnActivityStarting()
		{
			ApplyRequestedOrientation();
		}

		/// <summary>
		/// Removes the two event hooks and the content-observer registration made in the
		/// constructor.
		/// </summary>
		private void OnActivityDestroying()
		{
			_activity.Starting -= OnActivityStarting;
			_activity.Destroying -= OnActivityDestroying;
			_activity.ContentResolver.UnregisterContentObserver(this);
		}

		public void ApplyRequestedOrientation()
		{
			var requestedOrientation = GetRequestedOrientation();

			Log.Info(string.Format(
				"IsOrientationLocked = {0}, RequestedOrientation = {1} -> {2})",
				_isOrientationLocked,
				_activity.RequestedOrientation,
				requestedOrientation));

			_activity.RequestedOrientation = requestedOrientation;
		}

		public override void OnChange(bool selfChange)
		{
			base.OnChange(selfChange);

			var isOrientationLocked = Settings.System.GetInt(
				_activity.ContentResolver,
				Settings.System.AccelerometerRotation,
				1)
				!= 1;

			// Comparing with the cached flag avoids reapplying the orientation when a notification
			// leaves the locked state unchanged.
			if (isOrientationLocked != _isOrientationLocked)
			{
				_isOrientationLocked = isOrientationLocked;
				ApplyRequestedOrientation();
			}
		}

		/// <summary>
		/// When locked, a Portrait configuration yields Landscape. A Landscape configuration yields
		/// Landscape with Rotation0 or Rotation90, and ReverseLandscape with Rotation180 or
		/// Rotation270. Any other configuration logs a warning and falls back to the saved
		/// orientation.
		/// </summary>
		public ScreenOrientation GetRequestedOrientation()
		{
			if (!_isOrientationLocked)
			{
				return _defaultRequestedOrientation;
			}

			var orientation = _activity.Resources.Configuration.Orientation;
			var rotation = _activity.WindowManager.DefaultDisplay.Rotation;

			switch (orientation)
			{
				case global::Android.Content.Res.Orientation.Portrait:
					return ScreenOrientation.Landscape;

				case global::Android.Content.Res.Orientation.Landscape:
					return rotation == global::Android.Views.SurfaceOrientation.Rotation0 || rotation == global::Android.Views.SurfaceOrientation.Rotation90
						? ScreenOrientation.Landscape
						: ScreenOrientation.ReverseLandscape;

				default:
					Log.Warn(string.Format("Please check! Orientation = {0}, Rotation = {1})", orientation, rotation));
					return _defaultRequestedOrientation;
			}
		}
	}
}
