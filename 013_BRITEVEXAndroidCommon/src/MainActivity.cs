/*
 * Abstract base activity that hosts the game. Each lifecycle callback is logged with a
 * per-instance index, passed to the base class, then published on the AndroidEventAggregator and
 * raised as a plain C# event. CreateGame builds the subclass's bootstrapper, creates the game and
 * subscribes to application-wide pause and resume; OnDestroy removes those subscriptions. When the
 * game reports launch, settings are migrated and the starting intent is handled, and later intents
 * arrive through OnNewIntent. Subclasses supply the bootstrapper and a hook that receives every
 * intent handled.
 */
using System;
using System.IO;
using Android.App;
using Android.Content;
using System.ComponentModel;
using System.Threading;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Exception = System.Exception;
using Object = Java.Lang.Object;
using Thread = System.Threading.Thread;
using IOException = System.IO.IOException;
using FileNotFoundException = System.IO.FileNotFoundException;
using Android.Graphics;
using Java.Interop;
using Facebook.Android;
using InAppPurchases.Android.Common;
using Evtero;
using Evtero.Android;
using BRITEVEX.Android.Common.Notifications;
using BRITEVEX.Arena;
using BRITEVEX.Shared.Notifications;
using BRITEVEX.Shared.Resources;
using BRITEVEX.Shared.Utility;
using Uri = Android.Net.Uri;
using Evtero.Src.Utils;
using Evtero.Utils;
using XLog;

namespace BRITEVEX.Android.Common
{
    public abstract class MainActivity : AndroidActivity, IActivityLifecycle, IActivity
    {
        protected static readonly Logger Log = LogManager.Default.GetLogger("MainActivity");
        private static int _activityIndexCounter;

        /// <summary>
        /// Each instance takes the next value of the static counter, so log lines from successive
        /// activities (#0, then #1 after recreation) can be told apart.
        /// </summary>
        protected int ActivityIndex = _activityIndexCounter++;
        private AndroidBootstrapperBase _bootstrapper;
        protected RenvatraGame _game;

        /// <summary>
        /// The events start with empty handlers, so raising them needs no null check.
        /// </summary>
        public event Action<Bundle> Created = param0 => { };
        public event Action Stopped = () => { };
        public event Action Started = () => { };
        public event Action Resumed = () => { };
        public event Action Paused = () => { };
        public event Action Destroyed = () => { };
        public event Action<int, Result, Intent> Resulted = (param0, param1, param2) => { };
        public event Action<Bundle> StateSaved = param0 => { };

        public AndroidEventAggregator EventAggregator { get; private set; }
        protected AndroidBootstrapperBase Bootstrapper { get { return _bootstrapper; } }

        public Activity Activity
        {
            get { return this; }
        }

        protected override void OnCreate(Bundle bundle)
        {
            Log.Info(string.Format("MainActivity#{0}.OnCreate", ActivityIndex));

            // HACK - It is supposedly a known issue that loading AsyncTask must be done in the UI thread.
            // Adding this code here guarantees that the type is loaded in the context of this activity.
            try
            {
                Class.ForName("android.os.AsyncTask");
            }
            catch { }

            base.OnCreate(bundle);

            // The aggregator is created only here, so the other lifecycle methods that publish on
            // it depend on OnCreate having run first.
            EventAggregator = new AndroidEventAggregator();
            EventAggregator.OnCreate.OnNext(Tuple.Create<Activity, Bundle>(this, bundle));
            Created(bundle);
        }

        private void OnApplicationPaused()
        {
            if (_game != null)
            {
                _game.EventAggregator.AppPaused.OnNext(Unit.Nothing);
            }
        }

        private void OnApplicationResumed()
        {
            if (_game != null)
            {
                _game.EventAggregator.AppResumed.OnNext(Unit.Nothing);
            }
        }

        protected abstract void OnHandleIntent(Intent intent);
        protected abstract AndroidBootstrapperBase CreateBootstrapper();

        protected override void OnStart()
        {
            Log.Info(string.Format("MainActivity#{0}.OnStart", ActivityIndex));
            base.OnStart();
            EventAggregator.OnStart.OnNext(Unit.Nothing);
            Started();
        }

        protected override void OnDestroy()
        {
            Log.Info(string.Format("MainActivity#{0}.OnDestroy", ActivityIndex));

            // This removes the subscriptions made in CreateGame, so the application's events stop
            // calling back into the destroyed activity.
            var application = (MainApplication)Application;
            application.Paused -= OnApplicationPaused;
            application.Resumed -= OnApplicationResumed;

            base.OnDestroy();
            EventAggregator.OnDestroy.OnNext(Unit.Nothing);
            Destroyed();
            // Log output is flushed last, after the destroy notifications have been raised.
            LogManager.Default.Flush();
        }

        protected override void OnResume()
        {
            Log.Info(string.Format("MainActivity#{0}.OnResume", ActivityIndex));

            // Below API 14 the activity itself reports app resume and pause to the game. From 14
            // up, only the application's Paused and Resumed events subscribed in CreateGame reach
            // OnApplicationResumed and OnApplicationPaused.
            if ((int)Build.VERSION.SdkInt < 14)
            {
                OnApplicationResumed();
            }

            base.OnResume();
            EventAggregator.OnResume.OnNext(Unit.Nothing);
            Resumed();
        }

        protected override void OnPause()
        {
            Log.Info(string.Format("MainActivity#{0}.OnPause", ActivityIndex));

            if ((int)Build.VERSION.SdkInt < 14)
            {
                OnApplicationPaused();
            }

            base.OnPause();
            EventAggregator.OnPause.OnNext(Unit.Nothing);
            Paused();
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            StateSaved(outState);
        }

        protected override void OnStop()
        {
            Log.Info(string.Format("MainActivity#{0}.OnStop", ActivityIndex));
            base.OnStop();
            EventAggregator.OnStop.OnNext(Unit.Nothing);
            Stopped();
        }

        protected override void OnNewIntent(Intent intent)
        {
            Log.Info(string.Format("MainActivity#{0}.OnNewIntent", ActivityIndex));
            base.OnNewIntent(intent);
            EventAggregator.OnNewIntent.OnNext(intent);
            HandleIntent(intent);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // Activity results go only to Resulted subscribers and are not published on the
            // EventAggregator.
            Resulted(requestCode, resultCode, data);
        }

        public override void OnBackPressed()
        {
            try
            {
                // If the game does not consume Back, an exit confirmation is shown, and the
                // activity closes only through Yes, after OnBeforeClose. A null _game throws here,
                // the catch takes over, and Back then behaves as the default.
                bool backPressedHandled = _game.HandleBackButton();
                if (backPressedHandled == false)
                {
                    AlertDialog.Builder builder = new AlertDialog.Builder(this);
                    builder.SetMessage(AppResources.ExitAppInfo);
                    builder.SetTitle(AppResources.ExitRenvatra);
                    builder.SetPositiveButton(AppResources.Yes, (s, e) =>
                    {
                        _game.OnBeforeClose();
                        base.OnBackPressed();
                    });
                    // No does nothing and the dialog is cancelable, so either choice just
                    // dismisses it.
                    builder.SetNegativeButton(AppResources.No, null);
                    builder.SetCancelable(true);
                    builder.Create().Show();
                }
            }
            catch (Exception)
            {
                // In case HandleBackButton fails for any reason, should call the base method.
                base.OnBackPressed();
            }
        }

        public override Game CreateGame()
        {
            // Guard is initialised with the game thread's managed id before the bootstrapper and
            // game are created.
            Evtero.Src.Utils.Guard.Initialize(Platform.GameThreadEnvironment.ManagedThreadID);
            _bootstrapper = CreateBootstrapper();
            _game = new RenvatraGame(Platform, Bootstrapper);

            // Launch triggers settings migration and handling of the starting intent.
            _game.EventAggregator.Launched.Subscribe(_ => OnGameLaunched());

            var application = (MainApplication)Application;
            application.Paused += OnApplicationPaused;
            application.Resumed += OnApplicationResumed;
            
            return _game;
        }

        private void OnGameLaunched()
        {
            MigrateSettings();
            // The activity's current Intent is used here, so the intent that started the activity
            // is handled once the game has launched.
            HandleIntent(Intent);
        }

        private void HandleIntent(Intent intent)
        {
            if (_game != null && intent != null)
            {
                if (intent.Action != null && string.IsNullOrEmpty(intent.DataString) == false)
                {
                    if (intent.Action.StartsWith("com.facebook.application"))
                    {
                        _game.HandleDeeplink(intent.DataString);
                    }
                    else if (intent.Action == Intent.ActionView && intent.HasCategory(Intent.CategoryBrowsable))
                    {
                        _game.HandleDeeplink(intent.DataString);
                    }
                }
            }

            // The subclass hook runs for every intent, including a null one or one that arrives
            // before the game exists.
            OnHandleIntent(intent);
        }

        private void MigrateSettings()
        {
            // This reads Bootstrapper.Container, so it is only valid after CreateGame has assigned
            // the bootstrapper.
            var migrator = new AndroidSettingsMigrator(this, Bootstrapper.Container);
            migrator.MigrateAndCleanup();
        }
    }
}
