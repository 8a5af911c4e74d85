/*
 * Runs the lotto bonus flow: it requests the screen's package, starts the spin request while the
 * screen is being created, then shows the screen seeded with the server's bonus value and
 * multipliers. The screen's Shuffle event plays the ball animation and opens the finish popup with
 * the multiplied amount. Its Finished event collects the bonus, plays the coin flow, optionally
 * shares, and completes the controller. Visibility listeners get true once the screen is added and
 * false after a successful collect and on stop. OnStop stops the animator and disposes the screen,
 * and OnDispose drops every listener.
 */
using System;
using System.Threading.Tasks;
using Evtero;
using SYDENOR.Common;
using Core;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.API.Bonus;
using BRITEVEX.Shared.API.Infra;
using BRITEVEX.Shared.Assets;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Panels;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Gifts.Command;
using BRITEVEX.Shared.Gifts.Model;
using BRITEVEX.Shared.Gifts.Model.Sharings;
using BRITEVEX.Shared.Gifts.View;
using BRITEVEX.Shared.Logging;

namespace BRITEVEX.Arena.Arena.LottoBonus {
    public class LottoBonusController : BRITEVEX.Shared.UIControllerWithResultBase, ICommandFactoryAware {
        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("LottoBonusController");
        
        /// <summary>
        /// When true, Api returns a new FakeLottoApi built from the game session instead of the
        /// real bonus API.
        /// </summary>
        public bool IsFake;
        private readonly BonusApi _bonusApi;
        private readonly ExecutionStrategies _executionStrategies;
        private readonly GameSession _gameSession;
        private readonly LottoBonusSettings _lottoBonusSettings;
        private readonly ControllerFactory _controllerFactory;
        private readonly RenvatraAnalytics _analytics;
        private readonly ICommandFactory _commandFactory;
        private readonly BalanceUpdater _balanceUpdater;
        private LottoBonusScreen _screen;
        private SpinBonusResponse _lottoBonusSpinResult;
        private LottoBallAnimator _animator;
        private double _balance;
        /// <summary>
        /// Starts as a no-op delegate so it can be invoked without a null check.
        /// </summary>
        private Action<bool> _viewVisibilityChangedListeners = _ => { };

        public event Action<bool> ViewVisibilityChanged
        {
            add    { _viewVisibilityChangedListeners += value; }
            remove { _viewVisibilityChangedListeners -= value; }
        }

        public LottoBonusController(UIFactory uiFactory, IOverlayFactory overlayFactory, BonusApi bonusApi, ExecutionStrategies executionStrategies, GameSession gameSession, LottoBonusSettings lottoBonusSettings, ControllerFactory controllerFactory, RenvatraAnalytics analytics, ICommandFactory commandFactory, BalanceUpdater balanceUpdater) : base(uiFactory, overlayFactory) {
            _bonusApi = bonusApi;
            _executionStrategies = executionStrategies;
            _gameSession = gameSession;
            _lottoBonusSettings = lottoBonusSettings;
            _controllerFactory = controllerFactory;
            _analytics = analytics;
            _commandFactory = commandFactory;
            _balanceUpdater = balanceUpdater;
        }

        /// <summary>
        /// Evaluated on every access, so in fake mode the spin and the collect each get their own
        /// FakeLottoApi instance.
        /// </summary>
        public ILottoBonusApi Api => IsFake ? (ILottoBonusApi)new FakeLottoApi(_gameSession) : _bonusApi;

        public override bool HasFastInitialization => true;

        public ICommandFactory CommandFactory => _commandFactory;
        
        protected override void OnInitialize() {
        }
        
        protected override async void OnStart() {
            // If the package request fails, the controller completes without creating a screen or
            // spinning.
            if (!await _commandFactory.Get<RequestPackageCommand>().For<LottoBonusScreen>().Execute(StopToken, ViewContext)) {
                Complete(Unit.Nothing);
                return;
            }

            // The spin starts before the screen is built, so the request and the screen loading
            // overlap. An AppException during the spin is handled by IgnoreException, and the null
            // check below covers a spin that yields no result.
            var spinResultTask = Exec
                .AsyncBlock(() => Api.SpinBonus(BonusType.Lotto))
                .With(func => _executionStrategies.IgnoreException<AppException, SpinBonusResponse>(func))
                .Build();
            var screenResult = await this.Create(() => _uiFactory.CreateAndInitialize<LottoBonusScreen>());
            
            // The overlay is shown only while waiting for the spin. If screen creation does not
            // complete, the spin is never awaited and the result stays null, which ends the flow
            // below.
            if (screenResult.IsCompleted) {
                _screen = screenResult.Result;
                using (_overlayFactory.Show(ViewContext)) {
                    _lottoBonusSpinResult = await spinResultTask;
                }
            }
            
            if (_lottoBonusSpinResult == null) {
                Complete(Unit.Nothing);
                return;
            }
            
            _screen.Shuffle += OnShuffle;
            _screen.Finished += OnFinished;
            // Reads _balance when the screen invokes it, so it uses the value stored by OnFinished
            // after a successful collect.
            _screen.RunUpdateBalance = () => _balanceUpdater.UpdateBalance(_balance, _screen.BalanceAnimDuration);
        
            // selectedIndex picks the winning entry of multipliers, which Shuffle animates to and
            // OnShuffle multiplies by.
            _screen.SetInitialValues(_lottoBonusSpinResult.bonusValue, _lottoBonusSpinResult.multipliersBonusInfo.selectedIndex, _lottoBonusSpinResult.multipliersBonusInfo.multipliers);
            if (_lottoBonusSettings.IsPromotionOn) {
                _screen.SetPromotion(_lottoBonusSettings.PromotionTitle, _lottoBonusSettings.PromotionText);
            }
            
            _analytics.TrackUI("/lotto-bonus/welcome-screen/");
            _analytics.LogEvent(() => new CollectLottoBonusEvent());
            
            Canvas.AddChild(_screen);
            _viewVisibilityChangedListeners(true);
        }
        
        /// <summary>
        /// _screen is null when the flow ended before the screen was created. The animator is
        /// stopped before the screen it draws on is removed and disposed.
        /// </summary>
        protected override void OnStop() {
            _viewVisibilityChangedListeners(false);
            if (_screen != null) {
                if (_animator != null) {
                    _animator.Stop();
                } 
                
                Canvas.RemoveChild(_screen);
                _screen.Dispose();
            }
            
            _analytics.LogEvent(() => new LottoBonusCompleteScreenEvent());
        }
        
        /// <summary>
        /// Replacing the delegate with a no-op releases every subscriber at once.
        /// </summary>
        protected override void OnDispose() {
            _viewVisibilityChangedListeners = _ => { };
        }
        
        private async void OnShuffle() {
            _screen.ShufflePopup_HideElement();
            await Shuffle();
            // The second value is the multiplied bonus. For example, bonusValue 1000 with
            // multipliers [1, 2, 5] and selectedIndex 2 gives 5 × 1000 = 5000.
            _screen.ShowFinishPopup(_lottoBonusSpinResult.bonusValue, _lottoBonusSpinResult.multipliersBonusInfo.multipliers[_lottoBonusSpinResult.multipliersBonusInfo.selectedIndex] * _lottoBonusSpinResult.bonusValue);
            _analytics.TrackUI("/lotto-bonus/complete-screen/");
            _analytics.LogEvent(() => new LottoBonusWelcomeScreenEvent());
        }

        private async Task Shuffle() {
            // A new animator is created on each shuffle and kept in the field so OnStop can stop
            // it if the controller ends mid-animation.
            _animator = new LottoBallAnimator(_screen);
            await _animator.Animate(_lottoBonusSpinResult.multipliersBonusInfo.selectedIndex);
        }

        /// <summary>
        /// share decides whether the gift-sharing command runs after the coin flow.
        /// </summary>
        private async void OnFinished(bool share) {
            _screen.DisableCollectButttons();
            
            Log.Info(LogCategory.Feature | LogCategory.Api, "Collect hourly Bonus");
            
            // No internet triggers retries with a popup. An ApiResponseException carrying the
            // already-collected error code shows the matching popup and completes the controller.
            // Other AppExceptions show the generic error popup.
            var collectHourlyBonusResponse = await Exec
                .AsyncBlock(() => Api.CollectHourlyBonus())
                .With(func => _executionStrategies.RetryIfNoInternetWithPopup<CollectHourlyBonusResponse>(func, ViewContext, null, StopToken))
                .With(func => _executionStrategies.ExecuteOnException<ApiResponseException, CollectHourlyBonusResponse>(func, async () => {
                    await ShowAlreadyCollectedPopup();
                    Complete(Unit.Nothing);
                }, ex => ServerErrorRegistry.IsBonusAlreadyCollectedError(ex.ErrorCode)))
                .With(func => _executionStrategies.ExecuteOnException<AppException, CollectHourlyBonusResponse>(func, ShowErrorPopup))
                .Build();
            
            if (collectHourlyBonusResponse != null) {
                // Listeners are told the view is hidden before the coin flow plays.
                _viewVisibilityChangedListeners(false);
                // The balance is stored here so that RunUpdateBalance, set in OnStart, can pass it
                // to the balance updater.
                _balance = collectHourlyBonusResponse.balance;
                Log.Info(LogCategory.Feature | LogCategory.Api, $"Bonus collected with updated balance {_balance}");    
                await _screen.RunGetCoinsFlow();

                if (share) {
                    // A missing bonusValue in the response is shared as 0.
                    await _commandFactory.Get<ShareGiftCommand>().Execute(this,
                        new LottoBonusSharing(collectHourlyBonusResponse.bonusValue ?? 0),
                        _overlayFactory);
                }
            } else {
                Log.Error(LogCategory.Feature | LogCategory.Api, "Failed to collect Bonus");
                await ShowErrorPopup();
            }

            // Reached after a successful collect, with or without sharing, and after the error
            // popup.
            Complete(Unit.Nothing);
        }

        private Task ShowErrorPopup() {
            return this.CreateAndShowPopup(() => _uiFactory.CreateAndInitialize<GenericErrorPopup>());
        }

        private Task ShowAlreadyCollectedPopup() {
            return this.CreateAndShowPopup(() => _uiFactory.CreateAndInitialize<AlreadyCollectedPopup>().AsLottoBonus());
        }
    }
}
