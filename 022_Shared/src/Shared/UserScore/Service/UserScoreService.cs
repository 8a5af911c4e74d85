/*
 * Owns the balance model, refreshes it from the score API and forwards every display change to
 * BalanceChanged with a duration value. UpdateScores fetches the balance. An AppException is
 * logged, sent to analytics and turned into null, and the balance is then left as is.
 * DecreaseDelta sets the duration for the change it triggers, and each change notification resets
 * it to the default.
 */
using System;
using System.Threading.Tasks;
using Core;
using Core.Utils;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Utils;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.EventStreaming.Events;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.Shared.UserScore.Api;
using XLog;

namespace BRITEVEX.Shared.UserScore.Service
{
    public partial class UserScoreService : IBalanceProvider, IBalanceUpdater, IDisposable
    {
        private const int DefaultDuration = 500;
        
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(UserScoreService));
        private readonly IBalance _balance;
        private readonly IUserScoreApi _api;
        private readonly IExecutionStrategies _executionStrategies;
        private readonly RenvatraAnalytics _analytics;

        /// <summary>
        /// No-op initial handler lets OnBalanceChanged raise the event without a null check.
        /// </summary>
        public event Action<double, double, int> BalanceChanged = (a, b, c) => { };

        public UserScoreService(IBalance balance, IUserScoreApi api, IExecutionStrategies executionStrategies,
            RenvatraAnalytics analytics)
        {
            _balance = balance;
            _api = api;
            _executionStrategies = executionStrategies;
            _analytics = analytics;
            // The balance keeps a reference to this service until Dispose removes the handler.
            _balance.Changed += OnBalanceChanged;
        }

        public IBalance Balance => _balance;
        /// <summary>
        /// Starts at 0, not DefaultDuration, so a change raised before any reset reports 0. After
        /// the first change it is DefaultDuration unless DecreaseDelta sets it.
        /// </summary>
        public int Duration { get; private set; }

        public async Task UpdateScores()
        {
            var info = await GetUserBalanceWithPossibleEmptyData();
            // Null arrives when the API call throws AppException, the fallback passed below, or
            // when the API returns null. The balance is then left unchanged.
            if (info != null)
            {
                _balance.SetRealBalance(info.coins);
            }
        }

        private Task<Api.Dto.UserBalanceInfoDto> GetUserBalanceWithPossibleEmptyData()
        {
            // Wraps the API call in the ReturnOnException strategy, with AppException as the
            // handled type, SendUserScoreLogs as the handler and null as the result on failure.
            return Exec.AsyncBlock(GetUserBalance)
                .With(func =>
                    _executionStrategies.ReturnOnException<AppException, Api.Dto.UserBalanceInfoDto>(func,
                        SendUserScoreLogs,
                        null))
                .Build();
        }

        private Task<Api.Dto.UserBalanceInfoDto> GetUserBalance()
        {
            return _api.GetUserBalance();
        }

        private void SendUserScoreLogs(AppException exception)
        {
            var errorMessage = "Failed to get balance from user score service with exception: " +exception.Message;
            Log.Error(LogCategory.Feature | LogCategory.Api, errorMessage);
            _analytics.LogEvent(ES.UserScoreServiceRequestErrorEvent(exception.Message, exception.StackTrace));
        }

        public void Dispose()
        {
            _balance.Changed -= OnBalanceChanged;
        }

        public void DecreaseDelta(double delta, int duration = DefaultDuration)
        {
            // Set before the balance call, because Changed fires synchronously inside it and reads
            // Duration. For example, DecreaseDelta(100, 1200) on real 1300, delta 300 and display
            // 1000 raises (1000, 1100, 1200).
            Duration = duration;
            _balance.DecreaseDelta(delta);
        }

        private void OnBalanceChanged(double prev, double current)
        {
            // Raised first, then reset, so handlers see the custom duration. Later changes,
            // including those from UpdateScores, use the default.
            BalanceChanged(prev, current, Duration);
            Duration = DefaultDuration;
        }
    }
}
