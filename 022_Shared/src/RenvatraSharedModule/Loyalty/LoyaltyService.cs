/*
 * Keeps the player's loyalty tier and the list of all tiers in step with the lobby server, and
 * turns tier changes into notifications. Initialize starts the user-tier and tier-list requests
 * side by side; a failed request schedules up to three delayed retries that run apart from the
 * awaited task. Each successful user-tier reply goes through SetUserTierInfo, which writes points
 * and status into the shared LoyaltySettings, raises Updated and, after the first reply, reports
 * status changes. Update re-reads the user tier and, when points were expected to rise but did
 * not, polls again with growing delays. Dispose cancels the token that every delay and retry uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Evtero;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.Logging;
using XLog;
using System.Reactive;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.Analytics.EventStreaming.Context;

namespace BRITEVEX.Shared.Loyalty
{
    /// <summary>
    /// Service that handles loyalty. Gets user's Tier and all Tiers info from server.
    /// </summary>
    public class LoyaltyService : IDisposable
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(LoyaltyService));

        /// <summary>
        /// Category for user-tier logging; the tier-list methods build the same flags inline.
        /// </summary>
        private const LogCategory BaseCategory = LogCategory.Feature | LogCategory.Api;

        private readonly LobbyApi _lobbyApi;
        private readonly LoyaltySettings _loyaltySettings;
        private readonly SessionEventAggregator _eventAggregator;

        /// <summary>
        /// Holds the tiers from the last successful GetTiersInfoSafe reply; until then it is empty,
        /// so lookups return null and benefit values are 0.
        /// </summary>
        private readonly List<TierInfo> _tiers = new List<TierInfo>();

        private readonly RenvatraAnalytics _analytics;

        private readonly CancellationTokenSource _disposeTokenSource;
        /// <summary>
        /// Captured once, so every pending retry and EnsureUpdate delay sees the same cancellation
        /// from Dispose.
        /// </summary>
        private readonly CancellationToken _disposeToken;

        public LoyaltyService(
            LobbyApi lobbyApi, LoyaltySettings loyaltySettings,
            SessionEventAggregator eventAggregator, RenvatraAnalytics analytics)
        {
            _lobbyApi = lobbyApi;
            _loyaltySettings = loyaltySettings;
            _eventAggregator = eventAggregator;
            _analytics = analytics;

            _disposeTokenSource = new CancellationTokenSource();
            _disposeToken = _disposeTokenSource.Token;
        }

        /// <summary>
        /// SetUserTierInfo reads these features, so Initialize or the two-argument Update must run
        /// before any tier reply is handled.
        /// </summary>
        private GameFeatures _features;

        /// <summary>
        /// Both events start with an empty handler, so they can be raised without a null check.
        /// </summary>
        public event Action Updated = () => { };
        public event Action<LoyaltyStatus, LoyaltyStatus> StatusChanged = (_, __) => { };

        /// <summary>
        /// Returns social status from loyalty settings
        /// </summary>
        public LoyaltyStatus SocialStatus => _loyaltySettings.SocialStatus.Value;

        /// <summary>
        /// Returns social status points from loyalty settings
        /// </summary>
        public double StatusPoints => _loyaltySettings.StatusPoints.Value;

        /// <summary>
        /// Is user tier not received from server?
        /// </summary>
        public bool IsTierFake { get; private set; }

        /// <summary>
        /// Is loyalty in maintenance?
        /// </summary>
        public bool IsMaintenance { get; private set; }

        public void Dispose()
        {
            // Ends pending retry delays and EnsureUpdate polling; requests already in flight are
            // not awaited here.
            _disposeTokenSource.Cancel();
        }

        public async Task Initialize(GameFeatures features)
        {
            _features = features;
            // Both requests start before either is awaited, so they run at the same time; retries
            // are not part of these tasks, so Initialize can finish before a retried request
            // succeeds.
            var userTierTask = InitializeUserTier(_disposeToken);
            var tiersInfoTask = LoadTiers(_disposeToken);
            await userTierTask;
            await tiersInfoTask;
        }

        /// <summary>
        /// attempt counts retries already made; attempts 0 to 2 schedule another one, so there are
        /// at most four requests in all.
        /// </summary>
        private async Task InitializeUserTier(CancellationToken token, int attempt = 0)
        {
            var hasError = false;
            // Stays true unless a request succeeds, so maintenance codes, errors and cancellation
            // all leave maintenance reported.
            IsMaintenance = true;
            try
            {
                Log.Info(BaseCategory, "Get user Tier info");
                token.ThrowIfCancellationRequested();
                var response = await _lobbyApi.GetUserTierInfoSafe();
                if (response.ErrorCode == 0)
                {
                    SetUserTierInfo(response.Data);
                    IsMaintenance = false;
                }
                else if (response.ErrorCode == -999 || response.ErrorCode == -10000)
                {
                    // These two codes count as maintenance: the tier is marked fake and no retry
                    // is scheduled.
                    Log.Warn(BaseCategory, "Loyalty is in maintenance");
                    IsTierFake = true;
                }
                else
                {
                    Log.Error(BaseCategory, $"Failed to get user tier. ErrorCode = {response.ErrorCode}");
                    hasError = true;
                }
            }
            catch (OperationCanceledException)
            {
                Log.Debug(BaseCategory, "Get user tier cancelled");
                // Cancellation marks the tier fake but leaves hasError false, so no retry follows.
                IsTierFake = true;
            }
            catch (Exception e)
            {
                Log.Error(BaseCategory, "Failed to get user tier", e);
                hasError = true;
            }
            if (hasError)
            {
                IsTierFake = true;
                // Example: a failure at attempt 0 schedules attempt 1 after 15 seconds; a failure
                // at attempt 3 schedules nothing.
                if (attempt < 3)
                {
                    Log.Debug(BaseCategory, $"Retrying init user tier, attempt {attempt + 1}");
                    // Not awaited; its outcome shows only through properties and events.
                    RetryInitializeUserTierAsync(token, true, attempt + 1);
                }
            }
        }

        /// <summary>
        /// Catches OperationCanceledException from the delay or the retried call, so Dispose ends
        /// the chain quietly.
        /// </summary>
        private async void 
        RetryInitializeUserTierAsync(CancellationToken token, bool withDelay, int attempt = 0)
        {
            try
            {
                if (withDelay)
                    await Task.Delay(TimeSpan.FromSeconds(15), token);
                await InitializeUserTier(token, attempt);
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Unlike the user-tier path, maintenance codes here leave the list as it is, with no retry
        /// and no change to IsMaintenance or IsTierFake.
        /// </summary>
        private async Task LoadTiers(CancellationToken token, int attempt = 0)
        {
            var needRetry = false;
            try
            {
                Log.Info(LogCategory.Application | LogCategory.Api, "Get Tiers info");
                var response = await _lobbyApi.GetTiersInfoSafe();
                if (response.ErrorCode == 0)
                {
                    // Cleared only on success, so a failed reload keeps the previous list.
                    _tiers.Clear();
                    _tiers.AddRange(response.Data);
                    Updated();
                }
                else if (response.ErrorCode != -999 && response.ErrorCode != -10000)
                {
                    Log.Error(LogCategory.Feature | LogCategory.Api, $"Failed to get tiers. ErrorCode = {response.ErrorCode}");
                    needRetry = true;
                }
            }
            catch (OperationCanceledException)
            {
                Log.Debug(LogCategory.Feature | LogCategory.Api, "Get tiers cancelled");
            }
            catch (Exception e)
            {
                Log.Error(LogCategory.Feature | LogCategory.Api, "Failed to get tiers", e);
                needRetry = true;
            }

            if (needRetry && attempt < 3)
            {
                Log.Debug(LogCategory.Feature | LogCategory.Api, $"Retrying load tiers, attempt {attempt + 1}");
                // Uses the same schedule as the user-tier retries: 15 seconds apart, at most
                // three.
                RetryLoadTiersAsync(token, true, attempt + 1);
            }
        }

        private async void 
        RetryLoadTiersAsync(CancellationToken token, bool withDelay, int attempt = 0)
        {
            try
            {
                if (withDelay)
                    await Task.Delay(TimeSpan.FromSeconds(15), token);
                await LoadTiers(token, attempt);
            }
            catch (OperationCanceledException)
            {
                Log.Trace("Cancelled loading Tiers");
            }
        }

        public async Task Update(bool shouldGainPoints, GameFeatures features)
        {
            // Stored before the refresh so the tier id mapping in SetUserTierInfo uses the new
            // features.
            _features = features;
            await Update(shouldGainPoints);
        }

        public async Task Update(bool shouldGainPoints)
        {
            var oldPoints = _loyaltySettings.StatusPoints.Value;

            await UpdateInternal();

            var newPoints = _loyaltySettings.StatusPoints.Value;

            // Example: oldPoints is 120 and the reply still says 120 while a gain was expected, so
            // EnsureUpdate polls in the background and this task does not wait for it.
            if (shouldGainPoints && newPoints <= oldPoints)
            {
                EnsureUpdate();
            }
        }

        private async void EnsureUpdate()
        {
            // Delays of 5, 10 and 20 seconds put the three polls about 5, 15 and 35 seconds after
            // the start, plus request time.
            var delay = 5000; //5s initial delay, then 10s, then 20s
            const int retryCount = 3;
            for (var i = 0; i < retryCount; i++)
            {                
                try
                {
                    await Task.Delay(delay, _disposeToken);
                    delay *= 2;//x2
                }
                catch (OperationCanceledException)
                {
                    break;
                }

                var previousPoints = _loyaltySettings.StatusPoints.Value;
                await UpdateInternal();
                var currentPoints = _loyaltySettings.StatusPoints.Value;
                // Stops once a poll shows more points than the value read just before it.
                if (currentPoints > previousPoints)
                    break;
            }
        }

        /// <summary>
        /// A single refresh with no retry; an exception is logged and the previous values stay.
        /// </summary>
        private async Task UpdateInternal()
        {
            try
            {
                var response = await _lobbyApi.GetUserTierInfoSafe();
                if (response.ErrorCode == 0)
                {
                    SetUserTierInfo(response.Data);
                    IsMaintenance = false;
                }
                else
                {
                    // Any non-zero code sets IsMaintenance to whether it is a maintenance code, so
                    // an ordinary error clears the flag.
                    IsMaintenance = response.ErrorCode == -999 || response.ErrorCode == -10000;
                }
            }
            catch (Exception e)
            {
                Log.Warn(LogCategory.Feature | LogCategory.Api, "Failed to get user Tier info", e);
            }
        }

        private void SetUserTierInfo(GetUserTierInfoResponse response)
        {
            _loyaltySettings.StatusPoints.Value = response.loyaltyPoints;
            var oldStatus = _loyaltySettings.SocialStatus.Value;
            var newTierId = response.currentTierId;
            // Example: currentTierId 2 gives status value 3 without the feature and 2 with it;
            // GetTier later looks tiers up by this status value.
            if (!_features.Contains(GameFeature.TotalRewardsSystemOneClient))
                ++newTierId;
            var newStatus = (LoyaltyStatus)newTierId;
            _loyaltySettings.SocialStatus.Value = newStatus;
            IsTierFake = false;
            // Raised on every successful reply, before any status-change handling.
            Updated();
            // At first time we just set new status and hope for the best.
            if (!_loyaltySettings.IsStatusInitialized.Value)
            {
                // The first reply stores the status as both current and old and raises no change
                // events.
                _loyaltySettings.OldSocialStatus.Value = newStatus;
                _loyaltySettings.IsStatusInitialized.Value = true;
                Log.Info(LogCategory.Feature | LogCategory.Update, $"Loyalty status initialized to {newStatus}.");
                return;
            }
            // Register any change in status 
            if (oldStatus != newStatus)
            {
                _analytics.LogEvent(() => new TrsStatusUpRequiredEvent());
                // Marks the change as pending for readers of StatusChangeHandled, with
                // OldSocialStatus keeping the previous tier.
                _loyaltySettings.StatusChangeHandled.Value = false;
                _loyaltySettings.OldSocialStatus.Value = oldStatus;
                Log.Info(LogCategory.Feature,
                    $"Loyalty status changed from {oldStatus} to {newStatus}. Firing StatusChanged event.");
                StatusChanged(oldStatus, newStatus);
                // Publishes the same old and new pair to session subscribers after the direct
                // event.
                _eventAggregator.StatusChanged.OnNext(Tuple.Create(oldStatus, newStatus));
            }
        }

        public TierInfo GetTier()
        {
            // Returns null when the current status has no entry in the loaded list.
            return GetTier((int)SocialStatus);
        }

        public string GetTierName(int tierId)
        {
            var tier = GetTier(tierId);
            // An unknown tier id gives an empty name rather than null.
            return (tier != null) ? tier.tierName : string.Empty;
        }

        public double GetBenefitRealValue(LoyaltyBenefit benefit)
        {
            return GetBenefitRealValue(_loyaltySettings.SocialStatus.Value, benefit);
        }

        public double GetBenefitRealValue(LoyaltyStatus status, LoyaltyBenefit benefit)
        {
            var tier = GetTier((int)status);
            // Returns zero for an unloaded list, a tier without benefits or a benefit the tier
            // lacks.
            if (tier == null || tier.tierBenefits == null)
                return 0;
            var benefitType = (int)benefit;
            // Compares the benefit's integer value with benefitId; the first match wins.
            var tierBenefit = tier.tierBenefits.Find(x => x.benefitId == benefitType);
            return tierBenefit == null ? 0 : tierBenefit.realValue;
        }

        private TierInfo GetTier(int tierId)
        {
            // Linear search that returns the first tier with the id, or null.
            return _tiers.Find(t => t.tierId == tierId);
        }
    }
}
