/*
 * Sets up application-wide logging and turns per-activity lifecycle callbacks into app-level
 * foreground and background events. On Android 4.0 and later, OnCreate registers a nested callback
 * object that tracks whether any activity is visible. When that object decides the app went to the
 * background, it calls OnPause, which raises Paused and flushes the log. When an activity later
 * resumes, it calls OnResume, which raises Resumed.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using BRITEVEX.Arena.Dev;
using XLog;

namespace BRITEVEX.Android.Common
{
    public class MainApplication : Application
    {
        protected static XLog.Logger Log;

        public MainApplication(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Starting each event with an empty handler lets OnPause and OnResume invoke it without a
        /// null check when nobody has subscribed.
        /// </summary>
        public event Action Paused = () => { };

        public event Action Resumed = () => { };

        public override void OnCreate()
        {
            base.OnCreate();
            InitLogging();

            // create a Callbacks class that inherits from Java.Lang.Object and Application.IActivityLifecycleCallbacks
            if (Build.VERSION.SdkInt >= BuildVersionCodes.IceCreamSandwich)
            {
                ApplicationContext.ApplicationInfo.TargetSdkVersion = BuildVersionCodes.IceCreamSandwich;
                RegisterActivityLifecycleCallbacks(new ActivityLifecycleCallbacks(this));
            }
        }

        protected virtual void OnResume()
        {
            Resumed();
        }

        protected virtual void OnPause()
        {
            Paused();
            // Flushing on the background transition writes buffered entries while the process
            // still runs, since a backgrounded app can be killed without further callbacks.
            XLog.LogManager.Default.Flush();
        }

        private static void InitLogging()
        {
            // Logs go both to files under Renvatra/Logs on external storage and to logcat with the
            // Renvatra tag.
            RenvatraLogConfigurator.StartLogging(layout => new Target[] {new SyncFileTarget(layout, System.IO.Path.Combine(global::Android.OS.Environment.ExternalStorageDirectory.AbsolutePath, "Renvatra", "Logs"), "Log"), new LogcatTarget(layout, "Renvatra")});

            Log = XLog.LogManager.Default.GetLogger("AndroidCrashHandler", null);
        }

        private class ActivityLifecycleCallbacks : Java.Lang.Object, IActivityLifecycleCallbacks
        {
            private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("ActivityLifecycleCallbacks", null);
            private const long CheckDelay = 500L; // milliseconds

            private readonly MainApplication _application;
            private readonly Handler _handler;
            /// <summary>
            /// _paused records whether the last lifecycle event was a pause, _foreground is the
            /// debounced app state, and _check is the pending delayed test, kept so it can be
            /// cancelled.
            /// </summary>
            private bool _paused;
            private bool _foreground;
            private Java.Lang.Runnable _check;
            private DateTime _pausedTime;

            public ActivityLifecycleCallbacks(MainApplication application)
            {
                _application = application;
                _handler = new Handler();
                _pausedTime = DateTime.UtcNow;
                // The app starts out as foreground, so the first activity resume only logs and
                // does not raise Resumed.
                _foreground = true;
                _paused = false;
            }

            public void OnActivityCreated(Activity activity, Bundle savedInstanceState)
            {
                Log.Debug(string.Format("OnActivityCreated: {0}", activity.ComponentName.ClassName));
            }

            public void OnActivityStarted(Activity activity)
            {
                Log.Debug(string.Format("OnActivityStarted: {0}", activity.ComponentName.ClassName));
            }

            public void OnActivityResumed(Activity activity)
            {
                Log.Debug(string.Format("OnActivityResumed: {0}", activity.ComponentName.ClassName));
                _paused = false;
                bool wasBackground = !_foreground;
                _foreground = true;

                // Cancelling the pending check debounces activity switches. If A pauses at 0 ms
                // and B resumes at 200 ms, the 500 ms check is removed and the app never counts as
                // backgrounded.
                if (_check != null)
                    _handler.RemoveCallbacks(_check);

                if (wasBackground)
                {
                    // _pausedTime is set when the check fires, not at the pause itself, so this
                    // span leaves out the CheckDelay wait.
                    TimeSpan slept = DateTime.UtcNow - _pausedTime;
                    Log.Info(string.Format("Application went foreground, sleep time = {0}", slept));
                    _application.OnResume();
                }
                else
                {
                    Log.Info("Application is still in foreground");
                }
            }

            public void OnActivityPaused(Activity activity)
            {
                Log.Debug(string.Format("OnActivityPaused: {0}", activity.ComponentName.ClassName));
                _paused = true;

                if (_check != null)
                    _handler.RemoveCallbacks(_check);

                // At most one check is pending. It runs CheckDelay ms after the latest pause and
                // marks the app background only if no resume has cleared _paused by then.
                _handler.PostDelayed(_check = new Java.Lang.Runnable(() =>
                {
                    if (_foreground && _paused)
                    {
                        _foreground = false;
                        _pausedTime = DateTime.UtcNow;
                        Log.Debug(string.Format("Application went background at {0}", _pausedTime));
                        _application.OnPause();
                    }
                    else
                    {
                        Log.Info("Application is still in foreground");
                    }
                }), CheckDelay);
            }

            public void OnActivitySaveInstanceState(Activity activity, Bundle outState)
            {
                Log.Debug(string.Format("OnActivitySaveInstanceState: {0}", activity.ComponentName.ClassName));
            }

            public void OnActivityStopped(Activity activity)
            {
                Log.Debug(string.Format("OnActivityStopped: {0}", activity.ComponentName.ClassName));
            }

            public void OnActivityDestroyed(Activity activity)
            {
                Log.Debug(string.Format("OnActivityDestroyed: {0}", activity.ComponentName.ClassName));
            }

            protected override void Dispose(bool disposing)
            {
                // Removing the pending check before disposing the handler stops the runnable from
                // firing later and calling into the application.
                if (disposing)
                {
                    if (_check != null)
                        _handler.RemoveCallbacks(_check);
                    _handler.Dispose();
                }
            }
        }
    }
}
