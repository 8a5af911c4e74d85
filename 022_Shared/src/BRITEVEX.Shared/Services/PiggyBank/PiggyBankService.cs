/*
 * Keeps the client's piggy bank state in step with the server and raises goal and full-state
 * events as the session balance moves. RefreshPiggyBank fetches the server record through the API
 * wrapper and writes balance, promotion balance and capacity into the shared GameSession. It then
 * recomputes the next goal, while a _refreshing flag keeps the balance-change handler from
 * reacting to those writes. Initialize starts a refresh and CompleteInitialize returns that same
 * task, so Initialize has to run first. A session status change triggers another refresh, and
 * tooltip-seen counts are kept in GamerSettings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DynamicConfig;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.API.Model.Lobby.Promotions;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Loyalty;
using BRITEVEX.Shared.Settings;
using BRITEVEX.Shared.Utils;

namespace BRITEVEX.Shared.PiggyBank.Service
{
    public class PiggyBankService : IPiggyBankService, IDisposable
    {
        private readonly PiggyBankServiceApiWrapper _api;
        private readonly GameSession _gameSession;
        private readonly GamerSettings _gamerSettings;
        /// <summary>
        /// Goal thresholds as fractions of the server goal, in ascending order; config values 50
        /// and 100 become 0.5 and 1.0.
        /// </summary>
        private readonly List<double> _goalPercentages = new List<double>();

        private double _goalBaseline;
        private Task _initializeTask;
        private bool _isPiggyBankPopupShown;
        private bool _refreshing;
        private double _nextGoal;
        private bool _showGoalTooltip;
        private bool _isPiggyBankFull;
        private bool _isPiggyBankCapEnabled;

        public PiggyBankService(PiggyBankServiceApiWrapper api, GameSession gameSession, IDynamicConfig dynamicConfig, GamerSettings gamerSettings, SessionEventAggregator eventAggregator)
        {
            _api = api;
            _gameSession = gameSession;
            _gamerSettings = gamerSettings;

            List<object> percentages;
            if (dynamicConfig.TryGet("piggy_bank:goals", out percentages))
            {
                // Only int entries survive OfType, so other value types in the config list are
                // dropped. Sorting lets FindNextGoal stop at the first unmet threshold.
                _goalPercentages.AddRange(percentages.OfType<int>().Select(v => v / 100.0).OrderBy(v => v));
            }
            else
            {
                // Without config, the single goal is the full server goal.
                _goalPercentages.Add(1);
            }

            _gameSession.PiggyBank.BalanceChanged += OnPiggyBankBalanceChanged;

            // Each status change reruns the refresh; the task it returns is not awaited here.
            eventAggregator.StatusChanged
                .WeakSubscribe(this, (o, _) => o.InitializeInternal());
        }

        public event Action<double> GoalReached = _ => { };

        public event Action<bool> FullStateChanged = _ => { };

        public async Task RefreshPiggyBank()
        {
            var result = await _api.GetPiggyBank();
            if (result != null)
            {
                // Set before any session value is written so OnPiggyBankBalanceChanged ignores
                // these writes; the finally clears it even if a write throws.
                _refreshing = true;
                try
                {
                    // The promotion balance falls back to the plain balance when the promotion is
                    // off or the server sent none.
                    if (_gameSession.Promotions.IsEnabled(GamePromotion.PiggyMoreCoins) && result.promotionBalance != null)
                    {
                        _gameSession.PiggyBank.PromotionBalance = result.promotionBalance.Value;
                    }
                    else
                    {
                        _gameSession.PiggyBank.PromotionBalance = result.balance;
                    }

                    // Skips writing a balance that matches within 0.00001.
                    if (Math.Abs(_gameSession.PiggyBank.Balance - result.balance) > 0.00001f)
                    {
                        _gameSession.PiggyBank.Balance = result.balance;
                    }

                    // A cap counts only when the feature is on and the server sent a positive cap.
                    _isPiggyBankCapEnabled = _gameSession.IsFeatureEnabled(GameFeature.PiggyBankCap) && result.piggyCap != null && result.piggyCap.Value > 0.00001f;

                    if (_isPiggyBankCapEnabled)
                    {
                        // Full when the balance is within 0.00001 of the cap or past it; cap 1000
                        // with balance 1000 gives full.
                        IsPiggyBankFull = (result.piggyCap - result.balance) < 0.00001f;

                        _gameSession.PiggyBank.Capacity = result.piggyCap.Value;

                        // Once there is room below the cap again, the full reminder and cap
                        // tooltip counters reset so they can show again when it next fills.
                        if ((result.piggyCap - _gameSession.PiggyBank.Balance) > 0.00001f)
                        {
                            _gamerSettings.PiggyBankIsFullReminder.Value = 0;
                            _gamerSettings.TimesSeenPiggyBankCapTooltip.Value = 0;
                            _gamerSettings.SeenPiggyBankCapTooltipInThisSession = false;
                        }
                    }
                    else
                    {
                        IsPiggyBankFull = false;
                    }

                    _goalBaseline = result.goal;
                    // An empty bank is treated as if its popup were already shown.
                    _isPiggyBankPopupShown = result.isPiggyBankPopupShown || result.balance < 0.00001f;

                    FindNextGoal();
                }
                finally
                {
                    _refreshing = false;
                }
            }
            else
            {
                // A failed fetch also marks the popup as shown.
                _isPiggyBankPopupShown = true;
            }
        }

        public void Dispose()
        {
            _gameSession.PiggyBank.BalanceChanged -= OnPiggyBankBalanceChanged;
        }

        private Task InitializeInternal()
        {
            return this.RefreshPiggyBank();
        }

        private void OnPiggyBankBalanceChanged()
        {
            if (_refreshing)
            {
                return;
            }

            // Fires only when a goal exists, the balance has reached it, and it was still unmet at
            // the last FindNextGoal; FindNextGoal then moves on to the next threshold.
            if (_nextGoal > 0 && _gameSession.PiggyBank.Balance - _nextGoal >= 0 && _showGoalTooltip)
            {
                this.GoalReached(_nextGoal);
                this.FindNextGoal();
            }

            if (_isPiggyBankCapEnabled)
            {
                this.IsPiggyBankFull = (_gameSession.PiggyBank.Capacity - _gameSession.PiggyBank.Balance) < 0.00001f;
            }
        }

        private void FindNextGoal()
        {
            var balance = _gameSession.PiggyBank.Balance;
            double goal = 0;
            // Baseline 1000, fractions 0.5 and 1.0, balance 600: 500 is met, 1000 is not, so the
            // next goal is 1000 with the tooltip on. At balance 1200 the loop ends on 1000 with
            // the tooltip off, so no further GoalReached fires. An empty fraction list leaves goal
            // 0, which the handler ignores.
            foreach (var percentage in _goalPercentages)
            {
                goal = _goalBaseline * percentage;
                if (balance < goal)
                {
                    break; // foreach percentage
                }
            }

            _nextGoal = goal;
            this._showGoalTooltip = balance < goal;
        }

        public bool IsPiggyBankPopupShown
        {
            get { return _isPiggyBankPopupShown; }
        }

        public bool IsPiggyBankInfoTooltipShown
        {
            // Counts as shown after three views in total or one in this session.
            get { return this._gamerSettings.TimesSeenPiggyBankInfoTooltip.Value >= 3 || this._gamerSettings.SeenPiggyBankInfoTooltipInThisSession; }
        }

        public bool IsPiggyBankCapTooltipShown
        {
            get { return this._gamerSettings.TimesSeenPiggyBankCapTooltip.Value >= 3 || this._gamerSettings.SeenPiggyBankCapTooltipInThisSession; }
        }

        public bool IsPiggyBankFull
        {
            get { return _isPiggyBankFull; }
            private set
            {
                // FullStateChanged fires only on a real change, not on every recomputation.
                if (_isPiggyBankFull != value)
                {
                    _isPiggyBankFull = value;

                    this.FullStateChanged(value);
                }
            }
        }

        public void Initialize()
        {
            this._initializeTask = this.InitializeInternal();
        }

        public Task CompleteInitialize()
        {
            // Null until Initialize has run.
            return _initializeTask;
        }

        public Task<string> GetPiggyBankPaymentToken()
        {
            return _api.GetPiggyBankPaymentToken();
        }

        public Task MarkPiggyBankPopupShown(IViewContext viewContext, CancellationToken stopToken)
        {
            // The local flag is set before the server call, so it stays set even if that call
            // fails.
            _isPiggyBankPopupShown = true;
            return _api.MarkPiggyBankPopupShown(viewContext, stopToken);
        }

        public void MarkPiggyBankInfoTooltipShown()
        {
            this._gamerSettings.TimesSeenPiggyBankInfoTooltip.Value += 1;
            this._gamerSettings.SeenPiggyBankInfoTooltipInThisSession = true;
        }

        public void MarkPiggyBankCapTooltipShown()
        {
            this._gamerSettings.TimesSeenPiggyBankCapTooltip.Value += 1;
            this._gamerSettings.SeenPiggyBankCapTooltipInThisSession = true;
        }
    }
}
