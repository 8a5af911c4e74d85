/*
 * Ties the Chartboost SDK to the activity lifecycle. The constructor subscribes to six activity
 * events on the event aggregator. Each handler logs the call and forwards it to the matching
 * static Chartboost method, passing the stored activity. The create handler first starts the SDK
 * with the app id and signature. Java exceptions from the SDK are logged with the app id and never
 * rethrown.
 */
using System;
using System.Reactive.Linq;
using Android.App;
using Android.Content;
using Android.Runtime;
using Com.Chartboost.Sdk;
using Com.Chartboost.Sdk.Libraries;
using Evtero;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Utils;
using XLog;
using String = System.String;
using Type = System.Type;

namespace BRITEVEX.Android.Common
{
    public class AndroidChartboost : IChartboost
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("Chartboost");

        private readonly Activity _activity;
        private readonly string _appId;
        private readonly string _appSignature;

        public AndroidChartboost(Activity activity, AndroidEventAggregator eventAggregator, string appId, string appSignature)
        {
            _activity = activity;
            _appId = appId;
            _appSignature = appSignature;
            // The handlers reach the instance through the o parameter rather than capturing this.
            // Create and start use the replay streams, and the other four use the plain ones.
            eventAggregator.OnCreateReplay.WeakSubscribe(this, (o, e) => o.OnActivityCreate());
            eventAggregator.OnStartReplay.WeakSubscribe(this, (o, e) => o.OnActivityStart());
            eventAggregator.OnResume.WeakSubscribe(this, (o, e) => o.OnActivityResume());
            eventAggregator.OnPause.WeakSubscribe(this, (o, e) => o.OnActivityPause());
            eventAggregator.OnStop.WeakSubscribe(this, (o, e) => o.OnActivityStop());
            eventAggregator.OnDestroy.WeakSubscribe(this, (o, e) => o.OnActivityDestroy());
        }

        /// <summary>
        /// Chartboost.StartWithAppId is called only when CBUtility.B() returns true. Otherwise one
        /// info line is logged and the start is skipped without an exception.
        /// </summary>
        private void Initialize()
        {
            try
            {
                if (CBUtility.B())
                {
                    Chartboost.StartWithAppId(_activity, _appId, _appSignature);
                    Log.Info(string.Format("started succesfully with appId: {0}", _appId));
                }
                else
                {
                    Log.Info(string.Format("failed to initialize with appId: {0}. The Java looper isn't at main thread", _appId));
                }
            }
            catch (Java.Lang.Exception exception)
            {
                Log.Error(string.Format("method call 'StartWithAppId' failed (appId - {0})", _appId), exception);
            }
        }

        /// <summary>
        /// Initialize runs before Chartboost.OnCreate, so each create event tries to start the SDK
        /// again. A failed start does not stop the OnCreate call.
        /// </summary>
        private void OnActivityCreate()
        {
            Log.Info("Activity OnCreate called");
            Initialize();
            try
            {
                Chartboost.OnCreate(_activity);
            }
            catch (Java.Lang.Exception exception)
            {
                Log.Error(string.Format("OnCreate failed with appId: {0}", _appId), exception);
            }
        }

        /// <summary>
        /// The remaining handlers share one pattern: log, forward, and log any Java.Lang.Exception.
        /// Other exception types are not caught here.
        /// </summary>
        private void OnActivityStart()
        {
            Log.Info("Activity OnStart called");
            try
            {
                Chartboost.OnStart(_activity);
            }
            catch (Java.Lang.Exception exception)
            {
                Log.Error(string.Format("OnStart failed with appId: {0}.", _appId), exception);
            }
        }

        private void OnActivityResume()
        {
            Log.Info("Activity OnResume called");
            try
            {
                Chartboost.OnResume(_activity);
            }
            catch (Java.Lang.Exception exception)
            {
                Log.Error(string.Format("OnResume failed with appId: {0}.", _appId), exception);
            }
        }

        private void OnActivityPause()
        {
            Log.Info("Activity OnPause called");
            try
            {
                Chartboost.OnPause(_activity);
            }
            catch (Java.Lang.Exception exception)
            {
                Log.Error(string.Format("OnPause failed with appId: {0}.", _appId), exception);
            }
        }

        private void OnActivityStop()
        {
            Log.Info("Activity OnStop called");
            try
            {
                Chartboost.OnStop(_activity);
            }
            catch (Java.Lang.Exception exception)
            {
                Log.Error(string.Format("OnStop failed with appId: {0}.", _appId), exception);
            }
        }

        private void OnActivityDestroy()
        {
            Log.Info("Activity OnDestroy called");
            try
            {
                Chartboost.OnDestroy(_activity);
            }
            catch (Java.Lang.Exception exception)
            {
                Log.Error(string.Format("OnDestroy failed with appId: {0}.", _appId), exception);
            }
        }
    }
}
