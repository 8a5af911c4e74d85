/*
 * Shows the piggy bank purchase popup, runs the store purchase when the player taps buy, plays the
 * break animation on success and completes with the amount credited. OnStart creates the popup,
 * fetches the payment page behind an overlay, subscribes BuyBreakPiggyBank to the popup's buy
 * event, then waits while the popup is shown. BuyBreakPiggyBank runs the payment flow and branches
 * on its status. OnPurchaseCompleted and OnPurchaseFailed close the popup by cancelling
 * _closePopupCts, which is linked with StopToken into the token that the popup show waits on.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ViewContext;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.API.Model.Lobby.Promotions;
using BRITEVEX.Shared.Assets;
using BRITEVEX.Shared.Benefits;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Logging;
using BRITEVEX.Shared.Payments.Model;
using BRITEVEX.Shared.Payments.Service;
using BRITEVEX.Shared.PiggyBank.View;
using BRITEVEX.Shared.TotalRewardsSocial;
using BRITEVEX.Shared.TotalRewardsSocial.Service;
using InAppPurchases;

namespace BRITEVEX.Shared.Payments.Controller
{
    public class BuyBreakPiggyBankController : UIControllerWithResultBase<double>, ICommandFactoryAware
    {
        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("BuyBreakPiggyBankController");

        /// <summary>
        /// Set before start: lowercased into the click analytics path.
        /// </summary>
        public ApplicationState UserLocation;
        /// <summary>
        /// Passed to CreateRemote, and makes ShowPurchaseFailedPopup show nothing.
        /// </summary>
        public bool Silent;
        /// <summary>
        /// Picks the dialog name for analytics and the popup's small break-intro state.
        /// </summary>
        public bool IsPiggyBankFull;
        
        private readonly PaymentFlow _paymentFlow;
        private readonly PaymentSystem _paymentSystem;
        private readonly PaymentPopups _paymentPopups;
        private readonly GameSession _gameSession;
        private readonly RenvatraAnalytics _analytics;
        private readonly TrsService _trsService;
        private readonly TrsUiCustomizer _trsUiCustomizer;
        private readonly BenefitsUICustomizer _benefitsUiCustomizer;
        private readonly ICommandFactory _commandFactory;

        /// <summary>
        /// Set only in OnPurchaseCompleted, from PromotionBalance; otherwise stays 0, which is the
        /// result when the popup closes without a purchase.
        /// </summary>
        private double _purchasedAmount;
        private BuyBreakPiggyBankPopup _popup;
        /// <summary>
        /// Non-null only while OnStart is showing the popup; cancelling it closes the popup through
        /// the linked token.
        /// </summary>
        private CancellationTokenSource _closePopupCts;
        /// <summary>
        /// Non-null only while the break animation runs, so CancelAnimator has something to stop.
        /// </summary>
        private PigBreakAnimator _animator;
        /// <summary>
        /// "Piggy Full" when full, otherwise null; passed to every monetization analytics event.
        /// </summary>
        private string _dialogName;

        public BuyBreakPiggyBankController(
            PaymentFlow paymentFlow,
            PaymentSystem paymentSystem,
            PaymentPopups paymentPopups,
            GameSession gameSession,
            UIFactory uiFactory,
            RenvatraAnalytics analytics,
            TrsService trsService,
            TrsUiCustomizer trsUiCustomizer,
            BenefitsUICustomizer benefitsUiCustomizer,
            IOverlayFactory overlayFactory,
            ICommandFactory commandFactory
            )
            : base(uiFactory, overlayFactory)
        {
            _paymentFlow = paymentFlow;
            _paymentSystem = paymentSystem;
            _paymentPopups = paymentPopups;
            _gameSession = gameSession;
            _analytics = analytics;
            _trsService = trsService;
            _trsUiCustomizer = trsUiCustomizer;
            _benefitsUiCustomizer = benefitsUiCustomizer;
            _commandFactory = commandFactory;
        }
        
        public override bool HasFastInitialization { get { return true; } }
        public ICommandFactory CommandFactory { get { return _commandFactory; } }

        protected override void OnInitialize()
        {
            _dialogName = IsPiggyBankFull ? "Piggy Full" : null;
        }

        protected async override void OnStart()
        {
            // If creating the popup is cancelled, the controller completes with 0 before any
            // payment page is requested.
            var result = await this.CreateRemote<BuyBreakPiggyBankPopup, BuyBreakPiggyBankController>(() => _uiFactory.CreateAndInitialize<BuyBreakPiggyBankPopup>(), Silent, null);
            if (result.IsCancelled)
            {
                Complete(0);
                return;
            }

            _popup = result.Result;
            // For example, without PiggySeed and a location named Lobby, the tracked path is
            // "/piggy/lobby/click".
            var analyticsPath = _gameSession.Promotions.IsEnabled(GamePromotion.PiggySeed) ? "/piggy_speed_x2_sp/{0}/click" : "/piggy/{0}/click";
            _analytics.TrackUI(string.Format(analyticsPath, UserLocation.ToString().ToLower()));

            PaymentPage<object> paymentPage;
            // The overlay is shown only for the duration of the page fetch and is removed when the
            // using block ends.
            using (_overlayFactory.Show(ViewContext))
            {
                paymentPage = await _paymentSystem.GetPaymentPageForPiggy(ViewContext, StopToken);
            }
            // A null page, null options or an empty list are all treated as failure: the
            // impression failure is logged with an empty sku and zero cost, the failed popup is
            // shown unless Silent, and the result is 0.
            if (paymentPage == null || paymentPage.options == null || paymentPage.options.Count == 0)
            {
                Log.Warn(LogCategory.Feature | LogCategory.Payments, "Unable to display monetization dialog");
                _analytics.LogEvent(() => new MonetizationDialogImpressionFailEvent(string.Empty, string.Empty, 0d, _dialogName));

                await ShowPurchaseFailedPopup();
                Complete(0);
                return;
            }

            // Only the first option is offered to the player.
            var option = paymentPage.options[0];
            Log.Info(LogCategory.Feature | LogCategory.Payments, string.Format("Display monetization dialog with url: {0}, skuData: {1}, cost: {2}", paymentPage.GetBackgroundUrl(), option.skuData.id, option.cost));
            _analytics.LogEvent(() => new MonetizationDialogImpressionSuccessEvent(paymentPage.GetBackgroundUrl(), option.skuData.id.ToString(), option.cost, _dialogName));

            // Kept in a variable so the same delegate can be unsubscribed in the finally block.
            Action buyBreakPiggyBank = () => BuyBreakPiggyBank(paymentPage, option);
            _popup.BuyBreakPiggyBank += buyBreakPiggyBank;

            try
            {
                _closePopupCts = new CancellationTokenSource();
                // The show ends when either the controller stops or _closePopupCts is cancelled.
                var closeToken = CancellationTokenSource.CreateLinkedTokenSource(StopToken, _closePopupCts.Token);

                _popup.SetAmountAndCost(_gameSession.PiggyBank.Balance, option.cost);
                if (IsPiggyBankFull)
                {
                    _popup.SetSmallState();
                    _popup.InstrTxt_ShowBreakItNowIntro();
                }
                else
                {
                    _popup.ShowWobble();
                }

                if (_gameSession.Promotions.IsEnabled(GamePromotion.PiggyMoreCoins))
                {
                    var promotion = _gameSession.Promotions.Get(GamePromotion.PiggyMoreCoins).GetData<PiggyMoreCoinsData>();
                    // The promotion percentage and both balances go to the popup so it can show
                    // the extra coins.
                    _popup.SetupMoreCoins(promotion.coinsPercentage, _gameSession.PiggyBank.Balance, _gameSession.PiggyBank.PromotionBalance);
                }
                _trsUiCustomizer.CustomizeBefore(_popup, option.srPoints);

                _benefitsUiCustomizer.ApplyBenefits(_popup);

                // Waits until the popup closes; the completed branch handles a close without a
                // purchase and logs it as a cancelled action.
                var isCompleted = (await ViewContext.Show(_popup, closeToken.Token, new DefaultShowingBeahaviour() { FadeCoefficient = 0.9f })).IsCompleted;
                if (isCompleted)
                {
                    Log.Info(LogCategory.Feature | LogCategory.Payments, string.Format("Completed purchage with purchaseAmount {0}", _purchasedAmount));
                    Complete(_purchasedAmount);
                    
                    CancelAnimator();
                    _analytics.LogEvent(() => new MonetizationDialogUserActionCancelledEvent(paymentPage.GetBackgroundUrl(), option.skuData.id.ToString(), option.cost, _dialogName));
                }
            }
            finally
            {
                // Cleared so a later OnPurchaseCompleted or ClosePopup finds no source to cancel.
                _closePopupCts = null;
                _popup.BuyBreakPiggyBank -= buyBreakPiggyBank;
            }
        }

        /// <summary>
        /// Runs as an async void event handler from the popup, so OnStart does not await it and the
        /// popup stays open while it runs.
        /// </summary>
        async void BuyBreakPiggyBank(PaymentPage<object> paymentPage, Option<object> option)
        {
            _analytics.LogEvent(() => new MonetizationDialogUserActionCompletedEvent(paymentPage.GetBackgroundUrl(), option.skuData.id.ToString(), option.cost, _dialogName));

            // The pig animation starts before the store purchase begins.
            await _popup.Increase();
            _popup.Pig_Anim1();

            PaymentFlowResult result;
            using (_overlayFactory.Show(ViewContext))
            {
                // The transaction is created only when PaymentFlow invokes this factory.
                result = await _paymentFlow.Buy(PaymentType.BreakPiggyBank, option.mobileProductName, option.cost,
                    () => _paymentSystem.CreateTransactionForPiggy(option.mobileProductName, option.cost, paymentPage.pageId, option.optionId, StopToken));
            }
            Log.Info(LogCategory.Feature | LogCategory.Payments, string.Format("PaymentFlow result status {0} after buying Piggy Bank", result.Status));

            // Apart from Completed and sometimes Failed, every status leaves the popup open so the
            // player can try again; CreateTransactionFailed and Canceled also reset the pig first.
            switch (result.Status)
            {
                case PaymentFlowStatus.RestrictedByClient:
                    await _paymentPopups.ShowPaymentsRestrictedPopup(this);
                    break;

                case PaymentFlowStatus.RestrictedByServer:
                    await _paymentPopups.ShowPurchaseFailedPopup(this);
                    break;

                case PaymentFlowStatus.CreateTransactionFailed:
                    _popup.DefaultPig();
                    await _paymentPopups.ShowPurchaseFailedPopup(this);
                    break;

                case PaymentFlowStatus.Completed:
                    await OnPurchaseCompleted();
                    break;

                case PaymentFlowStatus.Failed:
                    await OnPurchaseFailed(result.Payment);
                    break;

                case PaymentFlowStatus.Canceled:
                    _popup.DefaultPig();
                    break;
            }
        }

        /// <summary>
        /// When Silent, returns an already completed task, so callers can still await it.
        /// </summary>
        Task ShowPurchaseFailedPopup()
        {
            return Silent ? TaskUtils.CompletedTask : _paymentPopups.ShowPurchaseFailedPopup(this);
        }
        
        async Task OnPurchaseCompleted()
        {
            // Read before the animation runs, so the amount is taken as it is at the moment the
            // purchase completes.
            _purchasedAmount = _gameSession.PiggyBank.PromotionBalance;
            _popup.SetBreakMode(true);

            _animator = new PigBreakAnimator(_popup, () => _trsUiCustomizer.CustomizeAfter(_popup));
            try
            {
                // Cancellation through CancelAnimator is caught here, so the popup is still closed
                // and the result is still reported.
                await _animator.Break();
            }
            catch (OperationCanceledException)
            {
                Log.Trace(LogCategory.Feature | LogCategory.Payments, "Cancelled animation");
            }
            finally
            {
                _animator = null;
            }

            // Cancelling closes the popup shown in OnStart; nulling it keeps this from happening
            // twice.
            if (_closePopupCts != null)
            {
                _closePopupCts.Cancel();
                _closePopupCts = null;
            }
            
            _trsService.UpdateLoyaltyStatus();
            Complete(_purchasedAmount);
        }

        async Task OnPurchaseFailed(IPayment payment)
        {
            // The popup is closed only if the store reported success and verification did not
            // fail, because the player may have been charged; otherwise the pig is reset so they
            // can retry.
            var needClosePopup = payment.Purchase != null && payment.Purchase.Status == PurchaseStatus.Successful && payment.VerifyStatus != VerifyStatus.Fail;
            if (needClosePopup)
            {
                ClosePopup();
            }
            else
            {
                _popup.DefaultPig();
            }
            
            await _paymentPopups.ChooseAndShowPurchaseFailedPopup(this, payment);

            // Completes with 0 only after the failure popup has been dismissed.
            if (needClosePopup) Complete(0);
        }

        void CancelAnimator()
        {
            // Does nothing when no break animation is running.
            if (_animator != null) _animator.Cancel();
        }

        void ClosePopup()
        {
            // Does nothing once OnStart has left the show and cleared the source.
            if (_closePopupCts != null) _closePopupCts.Cancel();
        }

        /// <summary>
        /// Disposes the popup if one was created; it stays null when creation was cancelled.
        /// </summary>
        protected override void OnStop() { _popup.DisposeIfNotNull(); }
        protected override void OnDispose() {  }
    }
}
