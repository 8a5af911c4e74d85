/*
 * Obtains a DrinksOnUs bonus for the user within a configured preloader time limit. The service
 * decides per call whether messaging may be used and hands that decision to a fresh waiter. The
 * waiter either listens for a BonusReady event from the bonus service or polls that service on an
 * interval, and it switches to polling if messaging is or becomes disconnected. Both waits receive
 * a token tied to the preloader timeout; if the timeout wins the race, one last refreshed lookup
 * is made. The waiter records the active path in _method so the analytics event for a found bonus
 * names that path.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Core.Utils;
using DynamicConfig;
using global::Messaging;
using Evtero;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.EventStreaming.Events;
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.Messaging;
using SM.Segmentation.API;
using BRITEVEX.Shared.DrinksOnUs.Views;
using BRITEVEX.Shared.DrinksOnUs.Views.ThreeCocktails;
using BRITEVEX.UserBonuses.API;
using BRITEVEX.UserBonuses.API.Model.UserBonuses;
using XLog;

namespace BRITEVEX.Shared.DrinksOnUs
{
    public static class CocktailTypesExt
    {
        /// <summary>
        /// Prefixes the enum member's name, so a member named X yields the state string "ShowX".
        /// </summary>
        public static string ToState(this CocktailTypes type)
        {
            return "Show" + type;
        }
    }
    
    public class DrinksOnUsBonusService
    {
        public delegate DrinksOnUsBonusService Factory(IFramePulse framePulse);

        private readonly IFeatureProvider _featureProvider;
        private readonly RenvatraAnalytics _renvatraAnalytics;
        private readonly IRenvatraMessagingService _messagingService;
        private readonly IUserBonusService _bonusService;
        private readonly IDrinkOnUsSettings _settings;
        private readonly IFramePulse _framePulse;
        private readonly IDynamicConfig _dynamicConfig;

        public DrinksOnUsBonusService(
            IFeatureProvider featureProvider,
            RenvatraAnalytics renvatraAnalytics,
            IRenvatraMessagingService messagingService,
            IUserBonusService bonusService,
            IFramePulse framePulse,
            IDynamicConfig dynamicConfig)
        {
            _featureProvider = featureProvider;
            _renvatraAnalytics = renvatraAnalytics;
            _messagingService = messagingService;
            _bonusService = bonusService;
            _framePulse = framePulse;
            _dynamicConfig = dynamicConfig;
        }

        /// <summary>
        /// Evaluated on each read, so the messaging choice reflects the service and segment state
        /// at the moment a wait starts.
        /// </summary>
        private bool DrinksOnUsMessagingFeatureEnabled => _messagingService.IsEnabled &&
                                                          _featureProvider.IsSegmentIdEnabled(GameFeature.DrinksOnUsGame);

        /// <summary>
        /// Each call builds a new waiter, so its mutable _method and _tcs state is never shared
        /// between calls.
        /// </summary>
        public Task<UserBonus> WaitForDrinksOnUsBonus()
        {
            var waiter = new DrinksOnUsBonusWaiter(_renvatraAnalytics, _messagingService,
                _bonusService, DrinksOnUsMessagingFeatureEnabled, _framePulse, _dynamicConfig);

            return waiter.WaitForDrinksOnUsBonus();
        }
    }

    /// <summary>
    /// Created by the service for a single wait; it overwrites _method and _tcs as the wait moves
    /// between paths.
    /// </summary>
    internal class DrinksOnUsBonusWaiter
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(DrinksOnUsBonusWaiter));

        private readonly RenvatraAnalytics _renvatraAnalytics;
        private readonly IRenvatraMessagingService _messagingService;
        private readonly IUserBonusService _bonusService;
        private readonly IFramePulse _framePulse;
        private readonly IDynamicConfig _dynamicConfig;

        private readonly bool _useMessaging;

        /// <summary>
        /// _method selects the analytics event in LogGotBonusEvent; _tcs is completed by
        /// OnBonusReady when a supported bonus arrives.
        /// </summary>
        private Method _method;
        private TaskCompletionSource<bool> _tcs;

        public DrinksOnUsBonusWaiter(
            RenvatraAnalytics renvatraAnalytics,
            IRenvatraMessagingService messagingService,
            IUserBonusService bonusService,
            bool useMessaging,
            IFramePulse framePulse,
            IDynamicConfig dynamicConfig)
        {
            _renvatraAnalytics = renvatraAnalytics;
            _messagingService = messagingService;
            _bonusService = bonusService;
            _useMessaging = useMessaging;
            _framePulse = framePulse;
            _dynamicConfig = dynamicConfig;
        }

        /// <summary>
        /// Races the chosen wait against the preloader timer. If the wait finishes first, its
        /// bonus, null or exception is passed on as is. Otherwise one refreshed lookup is made, and
        /// OperationCanceledException is thrown if it finds nothing.
        /// </summary>
        public async Task<UserBonus> WaitForDrinksOnUsBonus()
        {
            // The limit is read from dynamic config in milliseconds and counted through the frame
            // pulse.
            var preloaderTimeoutTask = GameTimer.Wait(_dynamicConfig.Get<int>("drinks_on_us:max_preloader_duration_ms"),
                _framePulse, CancellationToken.None);

            // This source is tied to the timeout task, and its token goes to both wait paths so
            // they stop once the timeout has passed.
            var timeoutCancellationSource = TaskUtils.CancelOnTaskCompletedSource(preloaderTimeoutTask);

            var waitTask = _useMessaging
                ? WaitForBonusInfoMessageWithFallback(timeoutCancellationSource.Token)
                : PollForBonusInfo(timeoutCancellationSource.Token);

            if (await Task.WhenAny(waitTask, preloaderTimeoutTask) == waitTask)
            {
                return await waitTask;
            }

            Log.Info("Preloader timed out");
            return await LastChanceCheckForBonus();
        }

        /// <summary>
        /// Messaging path; it returns null if the event arrived but the service's list holds no
        /// supported bonus.
        /// </summary>
        private async Task<UserBonus> WaitForBonusInfoMessageWithFallback(CancellationToken timeoutCancellationToken)
        {
            // A connection that is already down at the start also counts as a fallback, with null
            // event args as the reason.
            if (!_messagingService.IsConnected)
            {
                // The Messaging had sometime severed its connection.
                return await FallbackToPolling(null, timeoutCancellationToken);
            }

            Log.Info("Trying to get DrinksOnUs bonus using messaging");
            _method = Method.WaitingForMessage;

            var messagingDisconnectedTask = _messagingService.FromMessagingDisconnected();
            var bonusReadyTask = FromDrinksOnUsBonusMessageReceived(timeoutCancellationToken);

            // Whichever task finishes first decides the path: a disconnect switches to polling and
            // logs its event args as the reason. bonusReadyTask also completes when the timeout
            // token is cancelled.
            if (await Task.WhenAny(bonusReadyTask, messagingDisconnectedTask) == messagingDisconnectedTask)
            {
                return await FallbackToPolling(messagingDisconnectedTask.Result, timeoutCancellationToken);
            }

            // The event only signals readiness, so the bonus is read from what the service already
            // holds, without a refresh. If cancellation ended the wait instead, the cancellation
            // check in CheckForBonus throws OperationCanceledException.
            return await CheckForBonus(false, timeoutCancellationToken);
        }

        private Task<UserBonus> FallbackToPolling(MessagingDisconnectedEventArgs messagingDisconnectedEventArgs,
            CancellationToken cancellationToken)
        {
            var reason = messagingDisconnectedEventArgs != null
                ? messagingDisconnectedEventArgs.ToString()
                : "Messaging had already been disconnected";

            // The method is set before polling starts, so a bonus found this way is logged as a
            // fallback rather than as plain polling.
            _method = Method.PollingFallback;
            _renvatraAnalytics.LogEvent(ES.DrinksOnUsFallbackToPollingEvent(reason));

            Log.Info("Falling back to polling: " + reason);

            return PollForBonusInfoInternal(cancellationToken);
        }

        /// <summary>
        /// Used when messaging is off for this wait; it runs the same loop as the fallback but is
        /// tagged Method.Polling for analytics.
        /// </summary>
        private Task<UserBonus> PollForBonusInfo(CancellationToken cancellationToken)
        {
            _method = Method.Polling;
            _renvatraAnalytics.LogEvent(ES.Event("DRINKS_ON_US_POLLING_FOR_BONUS"));

            return PollForBonusInfoInternal(cancellationToken);
        }

        /// <summary>
        /// Each round refreshes and checks, then sleeps for polling_interval_ms from dynamic
        /// config. With a 1000 ms interval and a 5000 ms limit, checks start near 0, 1000, 2000,
        /// 3000 and 4000 ms plus refresh time before the timeout cancels the loop. Leaving the loop
        /// through cancellation throws instead of returning null.
        /// </summary>
        private async Task<UserBonus> PollForBonusInfoInternal(CancellationToken cancellationToken)
        {
            Log.Info("Polling for newly created bonuses");
            while (!cancellationToken.IsCancellationRequested)
            {
                var bonus = await CheckForBonus(true, cancellationToken);

                if (bonus != null)
                {
                    return bonus;
                }

                await GameTimer.Wait(_dynamicConfig.Get<int>("drinks_on_us:polling_interval_ms"),
                    _framePulse, cancellationToken);
            }

            throw new OperationCanceledException();
        }

        /// <summary>
        /// The returned task completes on either a supported bonus event or cancellation without
        /// saying which, so the caller checks for the bonus afterwards.
        /// </summary>
        private Task FromDrinksOnUsBonusMessageReceived(CancellationToken cancellationToken)
        {
            _renvatraAnalytics.LogEvent(ES.Event("DRINKS_ON_US_WAITING_FOR_BONUS_MESSAGE")); 

            // A new source is made for each subscription; TrySetResult in OnBonusReady never
            // throws on a repeated attempt.
            _tcs = new TaskCompletionSource<bool>();

            // Detaches the handler when the timeout token is cancelled, so a late event no longer
            // reaches this waiter.
            cancellationToken.Register(Unsubscribe);

            _bonusService.BonusReady += OnBonusReady;

            return Task.WhenAny(TaskUtils.FromCancellationToken(cancellationToken), _tcs.Task);
        }

        private void OnBonusReady(UserBonus bonus)
        {
            // The handler detaches on the first event of any type; only a bonus type listed in
            // DrinkOnUsConstants.SupportedBonuses completes _tcs.
            Unsubscribe();
            Log.Trace("received bonus " + bonus.BonusType);
            
            
            if(DrinkOnUsConstants.SupportedBonuses.Contains(bonus.BonusType))
            {
                Log.Info("handled bonus " + bonus.BonusType);
                _tcs.TrySetResult(true);
            }
        }

        private void Unsubscribe()
        {
            _bonusService.BonusReady -= OnBonusReady;
        }

        /// <summary>
        /// With isNeedToRefresh true, the server data is refreshed first; with false, only the data
        /// the service already holds is read. The cancellation check comes after the refresh, so a
        /// timeout during the request is caught before the result is used. Returns the first
        /// supported bonus, or null.
        /// </summary>
        private async Task<UserBonus> CheckForBonus(bool isNeedToRefresh, CancellationToken cancellationToken = default)
        {
            if (isNeedToRefresh)
            {
                Log.Info("Making request to get bonuses");
                await _bonusService.Refresh();
            }

            cancellationToken.ThrowIfCancellationRequested();

            var bonus = _bonusService.GetBonuses(DrinkOnUsConstants.SupportedBonuses).FirstOrDefault();
            if (bonus != null)
            {
                LogGotBonusEvent();
            }
            else
            {
                Log.Warn("Doesn't found bonus with refresh");
            }

            return bonus;
        }

        /// <summary>
        /// Runs after the timeout and sets its own method tag, so a bonus found here is logged as a
        /// last-chance result.
        /// </summary>
        private async Task<UserBonus> LastChanceCheckForBonus()
        {
            Log.Info("Last-chance check for bonus");
            _method = Method.LastChanceRequest;

            // No token is passed, so the cancellation check cannot stop this final attempt.
            var bonus = await CheckForBonus(true);
            if (bonus == null)
            {
                // Finding nothing surfaces as OperationCanceledException, the same exception a
                // cancelled polling loop throws.
                throw new OperationCanceledException();
            }

            return bonus;
        }

        /// <summary>
        /// Maps the active path to one analytics event; the switch covers all four Method members.
        /// </summary>
        private void LogGotBonusEvent()
        {
            Log.Info("Got DrinksOnUs Bonus in response");

            switch (_method)
            {
                case Method.WaitingForMessage:
                    _renvatraAnalytics.LogEvent(ES.Event("DRINKS_ON_US_GOT_BONUS_THROUGH_MESSAGING"));
                    break;
                case Method.Polling:
                    _renvatraAnalytics.LogEvent(ES.Event("DRINKS_ON_US_GOT_BONUS_THROUGH_POLLING"));
                    break;
                case Method.PollingFallback:
                    _renvatraAnalytics.LogEvent(ES.Event("DRINKS_ON_US_GOT_BONUS_THROUGH_FALLBACK"));
                    break;
                case Method.LastChanceRequest:
                    _renvatraAnalytics.LogEvent(ES.Event("DRINKS_ON_US_GOT_BONUS_THROUGH_LAST_CHANCE_REQUEST"));
                    break;
            }
        }

        /// <summary>
        /// Names the active waiting path; each path sets it just before it starts its checks.
        /// </summary>
        private enum Method
        {
            WaitingForMessage,
            Polling,
            PollingFallback,
            LastChanceRequest
        }
    }
}
