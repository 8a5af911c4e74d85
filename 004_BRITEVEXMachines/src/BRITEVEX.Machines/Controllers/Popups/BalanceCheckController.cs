/*
 * Checks whether the session balance can pay the current total bet and, if it cannot, leads the
 * player through recovery options before finishing. OnStart compares the balance with the total
 * bet and with the minimum total bet. It then tries personal offers, then the payment page or a
 * popup, and in the middle range a piggy bank break and a bet adjustment. It completes with
 * Continue only when the balance already covers the bet, and with Close on every other path. The
 * ShowNotEnoughCoinsPopup flag is stored in the game session, so it carries over between runs and
 * decides between the store page and the popup at the next shortfall.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Evtero;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.UI.Popups.OutOfCoins;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.API.Model.PersonalOffers;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.PersonalOffers.Service;
using BRITEVEX.Shared.Payments.Controller;
using BRITEVEX.Shared.Payments.Model;
using BRITEVEX.Shared.Payments.Results;

namespace BRITEVEX.Machines.Controllers.Popups
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Reviewed. Suppression is OK here.")]
    public class BalanceCheckController : ControllerWithResultBase<BalanceCheckResult>
    {
        public const string ShowNotEnoughCoinsPopupKey = "ShowNotEnoughCoinsPopup";
        private readonly GameSession _gameSession;
        private readonly BetManager _betManager;
        private readonly BetCalculator _betCalculator;
        private readonly UIFactory _uiFactory;
        private readonly IOverlayFactory _loadingOverlayFactory;
        private readonly CommandFactory _commandFactory;
        private readonly MachinesEventAggregator _machinesEventAggregator;
        private readonly PersonalOffersService _personalOffersService;
        
        public BalanceCheckController(
            GameSession gameSession,
            BetManager betManager,
            BetCalculator betCalculator,
            UIFactory uiFactory,
            IOverlayFactory loadingOverlayFactory,
            CommandFactory commandFactory,
            MachinesEventAggregator machinesEventAggregator, PersonalOffersService personalOffersService)
        {
            _gameSession = gameSession;
            _betManager = betManager;
            _betCalculator = betCalculator;
            _uiFactory = uiFactory;
            _loadingOverlayFactory = loadingOverlayFactory;
            _commandFactory = commandFactory;
            _machinesEventAggregator = machinesEventAggregator;
            _personalOffersService = personalOffersService;
        }

        /// <summary>
        /// The flag is stored in the game session rather than in a field, so it outlives this
        /// controller; it reads as false until first set. When true, the middle-range branch skips
        /// the store page and shows the popup instead.
        /// </summary>
        private bool ShowNotEnoughCoinsPopup
        {
            get => _gameSession.GetProperty(ShowNotEnoughCoinsPopupKey, false);

            set => _gameSession.SetProperty(ShowNotEnoughCoinsPopupKey, value);
        }

        public override bool HasFastInitialization => true;

        protected override void OnInitialize()
        {
        }

        /// <summary>
        /// Every path ends in exactly one Complete call. A balance at or above TotalBet continues
        /// at once. A balance between MinTotalBet and TotalBet (for example balance 500, total bet
        /// 1000, minimum 100) can still afford a smaller bet. A balance below MinTotalBet (for
        /// example 50) cannot.
        /// </summary>
        protected override async void OnStart()
        {
            // This is checked before cancellation, so an affordable spin continues even if a stop
            // was requested.
            if (_gameSession.Balance >= _betManager.TotalBet)
            {
                Complete(BalanceCheckResult.Continue);
            }
            else if (StopToken.IsCancellationRequested)
            {
                Complete(BalanceCheckResult.Close);
            }
            else if(_gameSession.Balance >= _betManager.MinTotalBet)
            {
                _machinesEventAggregator.OutOfCoins.OnNext(Unit.Nothing);

                // An offer that is already active ends the check at once, without triggering a new
                // offer or showing the overlay.
                if (_personalOffersService.ShowActiveOffer())
                {
                    Complete(BalanceCheckResult.Close);
                    return;
                }

                bool offerTriggered;
                // The overlay is disposed as soon as the offer request finishes, before any page
                // or popup opens.
                using (_loadingOverlayFactory.Show(ViewContext))
                {
                    offerTriggered = await _personalOffersService.TriggerOffer(TriggerType.OutOfGameCoins);
                }

                // When no offer appears, the stop token is checked again, because the awaited
                // request may outlast a stop.
                if (offerTriggered)
                {
                    Complete(BalanceCheckResult.Close);
                }
                else if (StopToken.IsCancellationRequested)
                {
                    Complete(BalanceCheckResult.Close);
                }
                else if (_gameSession.IsFeatureEnabled(GameFeature.StorePaymentPage) && !ShowNotEnoughCoinsPopup)
                {
                    // On the store path, a coin purchase and then a piggy bank break are tried in
                    // turn; either one clears the flag and closes.
                    if (await BuyCoins(TransactionSourceType.OutOfGameCoinsWindow))
                    {
                        ShowNotEnoughCoinsPopup = false;
                        Complete(BalanceCheckResult.Close);
                        return;
                    }

                    if (await BuyBreakPiggyBank())
                    {
                        ShowNotEnoughCoinsPopup = false;
                        Complete(BalanceCheckResult.Close);
                        return;
                    }
                    
                    // Neither purchase happened. The bet is fitted to the balance, which here is
                    // at least MinTotalBet, and the flag is set so the next shortfall shows the
                    // popup instead of the store page.
                    _betCalculator.AdjustTotalBetTo(_gameSession.Balance);
                    ShowNotEnoughCoinsPopup = true;
                    Complete(BalanceCheckResult.Close);
                }
                else
                {
                    OperationResult<OutOfCoinsResult> result =
                        await this.CreateAndShowPopup(_loadingOverlayFactory, CreateSadGamePlayerPopup);

                    // A popup result that did not complete is treated the same as declining.
                    if (result.IsCompleted && result.Result == OutOfCoinsResult.BuyCoins)
                    {
                        if (await BuyCoins(TransactionSourceType.OutOfGameCoinsWindow))
                        {
                            ShowNotEnoughCoinsPopup = false;
                            Complete(BalanceCheckResult.Close);
                            return;
                        }

                        // This is the only place in the popup path that sets the flag: the player
                        // chose to buy but no coin purchase followed, so the next shortfall shows
                        // the popup again.
                        ShowNotEnoughCoinsPopup = true;
                        Complete(BalanceCheckResult.Close);
                    }
                    else if (await BuyBreakPiggyBank())
                    {
                        ShowNotEnoughCoinsPopup = false;
                        Complete(BalanceCheckResult.Close);
                        return;
                    }
                    else
                    {
                        // The popup was declined and no piggy bank purchase followed. The bet is
                        // adjusted as on the store path, but the flag is cleared, so a
                        // store-enabled session returns to the store page next time.
                        _betCalculator.AdjustTotalBetTo(_gameSession.Balance);
                        ShowNotEnoughCoinsPopup = false;
                        Complete(BalanceCheckResult.Close);
                        return;
                    }
                }
            }
            else
            {
                // Below MinTotalBet there is no bet adjustment and no piggy bank break, only an
                // offer or a coin purchase, and the flag is left unchanged.
                _machinesEventAggregator.BalanceToLow.OnNext(Unit.Nothing);

                bool offerTriggered;
                using (_loadingOverlayFactory.Show(ViewContext))
                {
                    offerTriggered = await _personalOffersService.TriggerOffer(TriggerType.OutOfMinGameCoins);
                }

                if (offerTriggered)
                {
                    Complete(BalanceCheckResult.Close);
                }
                else if (StopToken.IsCancellationRequested)
                {
                    Complete(BalanceCheckResult.Close);
                }
                else if (_gameSession.IsFeatureEnabled(GameFeature.StorePaymentPage))
                {
                    // Both outcomes close; the purchase result only decides whether to return
                    // early.
                    if (await BuyCoins(TransactionSourceType.OutOfMinGameCoinsWindow))
                    {
                        Complete(BalanceCheckResult.Close);
                        return;
                    }

                    Complete(BalanceCheckResult.Close);
                }
                else
                {
                    OperationResult<OutOfCoinsResult> result =
                        await this.CreateAndShowPopup(_loadingOverlayFactory, CreateOutOfCoinsPopup);

                    if (result.IsCompleted && result.Result == OutOfCoinsResult.BuyCoins)
                    {
                        if (await BuyCoins(TransactionSourceType.OutOfMinGameCoinsWindow))
                        {
                            Complete(BalanceCheckResult.Close);
                            return;
                        }
                    }

                    Complete(BalanceCheckResult.Close);
                }
            }
        }

        /// <summary>
        /// Returns true only when the payment page handled the request and the purchase was of
        /// coins; any other purchase type counts as no purchase.
        /// </summary>
        private async Task<bool> BuyCoins(TransactionSourceType transactionSourceType)
        {
            PaymentPageResult result = await _commandFactory
                .Get<OpenPaymentPageCommand>()
                .Execute(this, transactionSourceType, ApplicationState.Game, PaymentPageTabs.Coins);

            return result.IsHandled && result.BuyResult is BuyCoinsResult;
        }
        
        /// <summary>
        /// Returns false without running the command when the piggy bank feature is off; otherwise
        /// it returns the command's result.
        /// </summary>
        private async Task<bool> BuyBreakPiggyBank()
        {
            if (_gameSession.IsFeatureEnabled(GameFeature.PiggyBankBreakFromCashWindow))
            {
                return await _commandFactory
                    .Get<BuyBreakPiggyBankCommand>()
                    .Execute(this, ApplicationState.Game, true, true);
            }

            return false;
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
        }
        
        /// <summary>
        /// Popup for the middle-range case, where a smaller bet is still possible.
        /// </summary>
        private Popup<OutOfCoinsResult> CreateSadGamePlayerPopup()
        {
            return _uiFactory.CreateAndInitialize<NotEnoughCoinsPopup>();
        }

        /// <summary>
        /// Popup for the case below the minimum total bet.
        /// </summary>
        private Popup<OutOfCoinsResult> CreateOutOfCoinsPopup()
        {
            return _uiFactory.CreateAndInitialize<OutOfCoinsPopup>();
        }
    }
}
