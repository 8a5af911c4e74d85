using System;
using Android.App;
using Android.Content;
using Android.Gms.Ads.Identifier;
using Android.Gms.Common;
using Evtero;
using BRITEVEX.Android.Common.Google;
using System.Threading.Tasks;
using XLog;

namespace BRITEVEX.Android
{
	/// <summary>
	/// Wraps Google Play services for availability checks and advertising-ID lookup.
	/// GetAdvertisingIdInfo runs the blocking lookup on a thread-pool thread, and stores the result
	/// in _info, which IsLimitAdTrackingEnabled reads. The lookup always returns info. When Play
	/// services are unavailable or the SDK throws one of the caught Java exceptions, that info is a
	/// fallback with an empty ID and tracking not limited. CheckAvailability is the interactive
	/// path: on a recoverable error it shows Google's error dialog on the activity, and otherwise
	/// it only logs.
	/// </summary>
	public class GooglePlayServicesProxy : IGooglePlayServices
	{
        #region Fields

		/// <summary>
		/// Request code passed to GetErrorDialog for the dialog's resolution activity.
		/// </summary>
		private const int PLAY_SERVICES_RESOLUTION_REQUEST = 9000;

        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(GooglePlayServicesProxy));

        private readonly Activity _activity;
        private readonly IThreadEnvironment _mainThreadEnvironment;

        /// <summary>
        /// Last lookup result, written from the background thread that GetAdvertisingIdInfo starts.
        /// </summary>
        private GoogleAdvertisingIdInfo _info;

        #endregion

        public GooglePlayServicesProxy(Activity activity, IThreadEnvironment mainThreadEnvironment)
        {
            _activity = activity;
            _mainThreadEnvironment = mainThreadEnvironment;
        }

        #region IGooglePlayServices impl
        /// <summary>
        /// False until a lookup has completed.
        /// </summary>
        public bool IsLimitAdTrackingEnabled => _info != null && _info.IsLimitAdTrackingEnabled;

        public Task<GoogleAdvertisingIdInfo> GetAdvertisingIdInfo()
        {
            // AdvertisingIdClient.GetAdvertisingIdInfo blocks and may not be called on the main
            // thread, so it runs through Task.Run.
            return Task.Run(() =>
            {
                return GetAdvertisingIdInfoInternal();
            });
        }

        public int IsGooglePlayServicesAvailable()
        {
            // Returns a ConnectionResult code, where Success means Play services can be used.
            return GooglePlayServicesUtil.IsGooglePlayServicesAvailable(_activity.ApplicationContext);
        }

        public bool CheckAvailability()
        {
            var status = IsGooglePlayServicesAvailable();
            if (status == ConnectionResult.Success)
            {
                return true;
            }

            OnGooglePlayServicesUnavailable(status);

            // Recoverable cases get a dialog that lets the user resolve the problem, and all other
            // codes are only logged.
            if (GooglePlayServicesUtil.IsUserRecoverableError(status))
            {
                Log.Info("Error is user recoverable. Trying to dislay dialog.");
                try
                {
                    var dialog = GooglePlayServicesUtil.GetErrorDialog(status, _activity,
                        PLAY_SERVICES_RESOLUTION_REQUEST);
                    // GetErrorDialog may return null, in which case nothing is shown.
                    dialog?.Show();
                }
                catch (Java.Lang.Exception e)
                {
                    Log.Warn("Failed to call GooglePlayServicesUtil.GetErrorDialog()", e);
                }
            }
            else
            {
                Log.Warn("This device is not supported.");
            }

            // Returns false even when a dialog was shown, because any fix the user makes happens
            // later.
            return false;
        }
        #endregion

        #region Privates

        private GoogleAdvertisingIdInfo GetAdvertisingIdInfoInternal()
        {
            int status = IsGooglePlayServicesAvailable();
            // An unavailable status skips the SDK call and falls through to the fallback info.
            if (status != ConnectionResult.Success)
            {
                OnGooglePlayServicesUnavailable(status);
            }
            else
            {
                try
                {
                    AdvertisingIdClient.Info adInfo = AdvertisingIdClient.GetAdvertisingIdInfo(_activity.ApplicationContext);
                    _info = new GoogleAdvertisingIdInfo()
                    {
                        Id = adInfo.Id,
                        IsLimitAdTrackingEnabled = adInfo.IsLimitAdTrackingEnabled
                    };
                    return _info;
                }
                catch (Java.Lang.IllegalStateException e)
                {
                    Log.Warn("IllegalStateException", e);
                }
                catch (GooglePlayServicesNotAvailableException e)
                {
                    Log.Warn("GooglePlayServicesNotAvailableException", e);
                }
                catch (GooglePlayServicesRepairableException e)
                {
                    Log.Warn("GooglePlayServicesRepairableException", e);
                }
                catch (Java.Lang.Exception e)
                {
                    Log.Warn("Exception", e);
                }
            }

            // Reached after an unavailable status or any caught exception, and it also replaces
            // any earlier cached result.
            _info = new GoogleAdvertisingIdInfo()
            {
                Id = string.Empty,
                IsLimitAdTrackingEnabled = false
            };

            return _info;
        }

        /// <summary>
        /// Logs both the numeric code and Google's text for it.
        /// </summary>
        private void OnGooglePlayServicesUnavailable(int errorCode)
        {
            string message = $"GooglePlayServices unavailable. ErrorCode = {errorCode}, Message = {GooglePlayServicesUtil.GetErrorString(errorCode)}";

            Log.Warn(message);
        }
        #endregion
    }
}
