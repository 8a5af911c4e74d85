/*
 * Base for a rewarded-video service that turns the state notifier's callbacks into an awaitable
 * result. The constructor subscribes to the notifier's opened, failed, closed and availability
 * events, and Dispose removes the same handlers. ShowVideo checks initialization, refuses a second
 * show while one is pending, checks availability and passes on the parameters. It then creates a
 * TaskCompletionSource and awaits it: a closed callback completes it with true and a failed
 * callback with false. Subclasses supply the loading check, the show request, consent and
 * segmentation.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using XLog;

namespace BRITEVEX.OctopusAds.Service
{
    public abstract class OctopusAdsServiceBase: IOctopusAdsService, IDisposable
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(OctopusAdsServiceBase));

        /// <summary>
        /// Non-null only while a ShowVideo call is awaiting; the notifier callbacks complete it and
        /// ShowVideo clears it afterwards.
        /// </summary>
        private TaskCompletionSource<bool> _videoCompletionSource;

        /// <summary>
        /// Starts with an empty handler, so OnVideoAvailabilityChanged can call Invoke without a
        /// null check.
        /// </summary>
        public event Action<bool> RewardedVideoAvailabilityChanged = a => { };

        protected IOctopusAdsStateNotifier VideoStateNotifier { get; }

        protected OctopusAdsServiceBase(IOctopusAdsStateNotifier octopusStateNotifier)
        {
            VideoStateNotifier = octopusStateNotifier;
            
            VideoStateNotifier.RewardedVideoAdOpened += OnRewardedVideoOpened;
            VideoStateNotifier.RewardedVideoAdShowFailed += OnRewardedVideoFailed;
            VideoStateNotifier.RewardedVideoAdClosed += OnRewardedVideoClosed;
            VideoStateNotifier.RewardedVideoAvailabilityChanged += OnVideoAvailabilityChanged;
        }

        public virtual void Initialize(OctopusAdsUserData segmentUserData)
        {
            // Set before consent and segmentation are applied, so it is already true if either of
            // those calls throws.
            IsInitialized = true;

            // With the segment enabled, segmentation runs only when personalized ads are on, and
            // consent counts as known only if the popup was shown; e.g. adsEnabled=false and
            // popupShown=true give SetConsent(true, true) with no segmentation.
            if (segmentUserData != null && segmentUserData.PersonalAdsSegmentEnabled)
            {
                if (segmentUserData.PersonalizedAdsEnabled)
                {
                    ConfigureSegmentation(segmentUserData);
                }

                bool isRestricted = !segmentUserData.PersonalizedAdsEnabled;
                SetConsent(segmentUserData.PersonalizedAdsPopupShown, isRestricted);
            }
            else
            {
                // Without user data, or with the segment off, consent is unknown and restricted,
                // but segmentation is still configured, possibly with null data.
                SetConsent(false, true);
                ConfigureSegmentation(segmentUserData);
            }
        }

        public void UpdateConsent(bool isEnabled)
        {
            bool isRestricted = !isEnabled;
            // An explicit user choice always marks consent as known; restricted is simply the
            // inverse of isEnabled.
            SetConsent(true, isRestricted);
        }

        protected abstract bool IsVideoLoaded(string placementName);

        protected abstract void ShowOctopusRewardedVideo(string placementName);

        protected abstract void SetAdditionalParams(Dictionary<string, string> additionalParams);

        protected abstract void SetConsent(bool isKnown, bool isRestricted);

        protected abstract void ConfigureSegmentation(OctopusAdsUserData segmentUserData);

        public abstract void TestAllAdNetworks();

        public bool IsInitialized { get; private set; }

        public bool IsVideoAvailable(string placement)
        {
            // AssertInitialized only logs, so the loaded check still runs when the service is
            // uninitialized.
            AssertInitialized();
            return IsVideoLoaded(placement);
        }

        public async Task<bool> ShowVideo(string placement, Dictionary<string, string> serverParameters)
        {
            Log.Info($"ShowVideo for placement {placement}");

            AssertInitialized();

            // Only one video may be pending; a second call while the task is incomplete returns
            // false at once and leaves the first show untouched.
            if (_videoCompletionSource != null && !_videoCompletionSource.Task.IsCompleted)
            {
                Log.Error($"Already displaying video! Can't display video for {placement}!");
                return false;
            }

            if (!IsVideoAvailable(placement))
            {
                Log.Info($"Placement {placement} is not avaliable");                
                return false;
            }

            // The parameters are set before ShowVideoInternal issues the show request.
            SetAdditionalParams(serverParameters);

            // Created before ShowVideoInternal, which returns this source's task; a callback that
            // arrives before this line finds null and is ignored.
            _videoCompletionSource = new TaskCompletionSource<bool>();

            var result = await ShowVideoInternal(placement);
            // Cleared once the show finishes, so a later call passes the pending check.
            _videoCompletionSource = null;
            return result;
        }

        private Task<bool> ShowVideoInternal(string placement)
        {
            Log.Info("ShowVideoInternal");

            ShowOctopusRewardedVideo(placement);
            // The task completes only when a closed or failed callback arrives; with neither, the
            // await never finishes.
            return _videoCompletionSource.Task;
        }

        private void OnRewardedVideoOpened()
        {
            Log.Info("Video opened");
        }

        private void OnRewardedVideoClosed()
        {
            Log.Info("Video successfully completed");

            // TrySetResult ignores a second completion, so a close that follows a failure, or the
            // reverse, keeps the first result.
            _videoCompletionSource?.TrySetResult(true);
        }

        private void OnRewardedVideoFailed(string errorMessage)
        {
            Log.Info($"Video failed: {errorMessage}");

            _videoCompletionSource?.TrySetResult(false);
        }

        private void OnVideoAvailabilityChanged(bool availability)
        {
            Log.Info($"VideoAvailabilityChanged {availability}");

            // Forwards every availability change from the notifier to this service's own
            // subscribers.
            RewardedVideoAvailabilityChanged.Invoke(availability);
        }
            
        /// <summary>
        /// Removes exactly the handlers added in the constructor; an awaiting ShowVideo is not
        /// completed here.
        /// </summary>
        public virtual void Dispose()
        {
            VideoStateNotifier.RewardedVideoAdOpened -= OnRewardedVideoOpened;
            VideoStateNotifier.RewardedVideoAdShowFailed -= OnRewardedVideoFailed;
            VideoStateNotifier.RewardedVideoAdClosed -= OnRewardedVideoClosed;
            VideoStateNotifier.RewardedVideoAvailabilityChanged -= OnVideoAvailabilityChanged;
        }

        /// <summary>
        /// Only logs an error and does not throw, so callers go on even when the service is
        /// uninitialized.
        /// </summary>
        protected void AssertInitialized()
        {
            if (!IsInitialized)
            {
                Log.Error("Octopus must be initialized before using it!");
            }
        }
    }
}
