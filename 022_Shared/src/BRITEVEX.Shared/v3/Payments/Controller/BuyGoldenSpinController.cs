/*
 * Runs the purchase flow for a golden spin: shows a loading overlay while the payment page is
 * fetched, hands the page to subscribers, then waits for one BuyResult that ends the controller.
 * Purchase, cancel-confirmation, recovery and failure paths all settle the same _resultTcs with
 * TrySetResult, so whichever finishes first decides the result. A recovered bonus from the
 * recovery service cancels any running purchase, waits on _isPurchaseInProgressTcs for it to
 * settle, and grants the spin only if it wasn't already granted. Without a page or a live
 * controller, the result is BuyRespinType.None.
 */
using System;
using System.Threading.Tasks;
using InAppPurchases;
using Nito.AsyncEx;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Logging;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using SYDENOR.Common.View;
using BRITEVEX.Analytics;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.Bonuses.API.Contracts;
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.Boosters.API.Model;
using BRITEVEX.Contracts.GameState;
using BRITEVEX.Payments.API.Analytics;
using BRITEVEX.Payments.API.Contracts.Benefits;
using BRITEVEX.Payments.API.Contracts.View;
using BRITEVEX.Payments.API.Model;
using BRITEVEX.Payments.API.Model.Result;
using BRITEVEX.Shared.MegaBonus;
using BRITEVEX.Shared.Payments.View;
using BRITEVEX.Trs.API.Contracts.Service;
using XLog;
using XLog.Extensions.Evtero;

namespace BRITEVEX.Shared.Payments.Controller
{
    public class BuyGoldenSpinController : ControllerWithResultBase<BuyResult>
    {
        private const string AreYouSureGoldenSpinDialogName = "Are You Sure";
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(BuyGoldenSpinController));
        private readonly IPaymentPopups _paymentPopups;
        private readonly IOverlayFactoryWithText _overlayFactory;
        private readonly RenvatraAnalytics _analytics;
        private readonly ITrsService _trsService;
        private readonly IExtraBenefitsFlow _extraBenefitsFlow;
        private readonly UIFactory _uiFactory;
        private readonly IApplicationStateHolder _applicationStateHolder;
        private readonly IBonusPurchaseRecoverService _bonusPurchaseRecoverService;
        /// <summary>
        /// Cancelled by a new purchase, by recovery and on stop; a purchase checks its captured
        /// token afterwards to tell a recovery-driven cancel from a normal result.
        /// </summary>
        private readonly RepeatableCancellationTokenSource _cancelPaymentCts = new RepeatableCancellationTokenSource();
        /// <summary>
        /// Created only once the page is shown; every path that ends the purchase completes it with
        /// TrySetResult so a second completion is ignored.
        /// </summary>
        private TaskCompletionSource<BuyResult> _resultTcs;
        /// <summary>
        /// Completed at construction so that recovery doesn't wait when no purchase has started;
        /// each purchase swaps in a fresh, pending instance.
        /// </summary>
        private TaskCompletionSource _isPurchaseInProgressTcs = new TaskCompletionSource();
        /// <summary>
        /// Set on success so a later recovery callback doesn't grant the spin a second time.
        /// </summary>
        private bool _isBought;
        /// <summary>
        /// Stays null until the user opens the cancel confirmation, after which later purchases and
        /// tracking carry that dialog's name.
        /// </summary>
        private string _dialogName;

        public BuyGoldenSpinController(
            IPaymentPopups paymentPopups,
            UIFactory uiFactory,
            IOverlayFactoryWithText overlayFactoryWithText,
            RenvatraAnalytics analytics,
            ITrsService trsService,
            IExtraBenefitsFlow extraBenefitsFlow,
            IApplicationStateHolder applicationStateHolder,
            IBonusPurchaseRecoverService bonusPurchaseRecoverService
        )
        {
            _paymentPopups = paymentPopups;
            _uiFactory = uiFactory;
            _overlayFactory = overlayFactoryWithText;
            _analytics = analytics;
            _trsService = trsService;
            _extraBenefitsFlow = extraBenefitsFlow;
            _applicationStateHolder = applicationStateHolder;
            _bonusPurchaseRecoverService = bonusPurchaseRecoverService;

            // Marks "no purchase in progress" from the start.
            _isPurchaseInProgressTcs.SetResult();
        }

        /// <summary>
        /// Initialised with an empty handler so raising it with no subscribers doesn't throw.
        /// </summary>
        public event Action<IExtraBenefitsFlow, IViewContext> PaymentPagesReceived =
            (arg1, arg2) => {  };

        protected override void OnInitialize()
        {
            // Registered here and removed both on stop and on success, so the handler only runs
            // while this controller can still act on it.
            _bonusPurchaseRecoverService.AddBonusHandler(BonusTypeId.GoldenSpin, OnBonusRecovered);
        }

        protected override async void OnStart()
        {
            bool gotPage;
            // The overlay is disposed as soon as the page request finishes, whether or not a page
            // came back.
            using (_overlayFactory.Show(ViewContext))
                gotPage = await GetPaymentPage();

            if (!gotPage)
            {
                Log.Error(LogCategory.Feature | LogCategory.Payments, "Unable to display monetization dialog");
                _analytics.LogEvent(
                    _analytics.CreateEventBuilder(
                            MonetizationDialogImpressionEvents.MonetizationDialogImpressionFailEvent(string.Empty,
                                string.Empty, 0))
                        .ApplyFunnel("transaction")
                        .Build());
                Complete(new BuyResult {Type = BuyRespinType.None});
            }
            else
            {
                // The controller may have stopped while the page was loading; it completes with
                // None instead of showing anything.
                if (!IsControllerAlive)
                {
                    Complete(new BuyResult {Type = BuyRespinType.None});
                    return;
                }
                
                _extraBenefitsFlow.TrackImpressionSuccess();
                // Created before the event is raised, so a handler that buys or cancels right away
                // finds it ready.
                _resultTcs = new TaskCompletionSource<BuyResult>();
                PaymentPagesReceived(_extraBenefitsFlow, ViewContext);
                BuyResult res = null;
                try
                {
                    res = await _resultTcs.Task;
                }
                catch (OperationCanceledException)
                {
                    Log.Warn(LogCategory.Feature | LogCategory.Payments, "Cancelled Buy result");
                }

                // A cancelled wait leaves res null, which also ends as None.
                Complete(res ?? new BuyResult
                {
                    Type = BuyRespinType.None
                });
            }
        }

        private Task<bool> GetPaymentPage()
        {
            _analytics.LogEvent(
                _analytics.CreateEventBuilder(
                        BuyActionEvents.UserBuyActionEvent(TransactionSourceType.GoldenSpinMegaBonus,
                            _applicationStateHolder.ApplicationState))
                    .ApplyFunnel("transaction")
                    .Build());
            // The buy-action event is logged before the request, so it is recorded even when the
            // page fails to load.
            return _extraBenefitsFlow.GetPaymentPage(PaymentPageType.GoldenSpin);
        }

        protected override void OnStop()
        {
            _bonusPurchaseRecoverService.RemoveBonusHandler(BonusTypeId.GoldenSpin);
            // Ends any in-flight purchase so its later result is treated as cancelled.
            _cancelPaymentCts.Cancel();
        }

        protected override void OnDispose()
        {
        }

        /// <summary>
        /// Try to buy golden respin.
        /// </summary>
        public async void BuyGoldenSpin(TransactionSourceType transactionSourceType)
        {
            // Cancels the token of any earlier purchase before this one reads its own token.
            _cancelPaymentCts.Cancel();
            await BuyWithRealMoney(transactionSourceType);
        }

        private async Task BuyWithRealMoney(TransactionSourceType transactionSourceType)
        {
            var token = _cancelPaymentCts.Token;
            PaymentFlowResult res;
            using (_overlayFactory.WithPurchaseInProcessText().Show(ViewContext))
            {
                // Pending until the result is handled, so a recovery arriving mid-purchase waits
                // for it.
                _isPurchaseInProgressTcs = new TaskCompletionSource();
                res = await _extraBenefitsFlow.BuyWithSlotoBucks(this, transactionSourceType, PaymentType.GoldenSpin, _dialogName);
            }

            // Both checks are needed: a Canceled status without a cancel request is a normal user
            // cancel and falls through to result handling, while a cancel request means recovery
            // or a new purchase owns the outcome, so no popup is shown.
            if (token.IsCancellationRequested
                && res.Status == PaymentFlowStatus.Canceled)
            {
                _isPurchaseInProgressTcs.SetResult();
                Log.Info(LogCategory.Payments, "Payment cancelled by recovery");
                return;
            }

            // If the controller is gone, nothing is shown and the in-progress signal is left
            // pending.
            if (IsControllerAlive)
                await OnPurcaseCompleted(res);
        }

        public async void Cancel(MegaBonusOptions options)
        {
            _extraBenefitsFlow.TrackUserActionCanceled();
            _analytics.LogEvent(
                _analytics.CreateEventBuilder(
                        BuyActionEvents.UserBuyActionEvent(TransactionSourceType.GoldenSpinAreYouSure,
                            _applicationStateHolder.ApplicationState))
                    .ApplyFunnel("transaction")
                    .Build());
            // Set before the popup so the purchase it may start reports this dialog.
            _dialogName = AreYouSureGoldenSpinDialogName;

            // IsCompleted means the user confirmed; the purchase then restarts from the
            // confirmation popup as its source.
            if ((await this.CreateAndShowPopup(_overlayFactory,
                    () => _uiFactory
                        .CreateAndInitialize<AreYouSureGoldenRespinPopup>()
                        .AsBlackWedge(options, _extraBenefitsFlow.FormattedCostWithCurrencySign))).IsCompleted)
            {
                BuyGoldenSpin(TransactionSourceType.GoldenSpinAreYouSure);
            }
            else
            {
                // Declining in the confirmation popup ends the whole controller with None.
                _resultTcs.TrySetResult(new BuyResult {Type = BuyRespinType.None});
                _extraBenefitsFlow.TrackUserActionCanceled(_dialogName);
            }
        }

        private async Task OnPurcaseCompleted(PaymentFlowResult paymentResult)
        {
            Log.Info(LogCategory.Feature | LogCategory.Payments, $"PaymentFlow result status {paymentResult.Status} after buying ");

            // Statuses not listed, such as a Canceled result that wasn't caused by a cancel
            // request, show nothing and leave _resultTcs pending, so the page stays open for
            // another try.
            switch (paymentResult.Status)
            {
                case PaymentFlowStatus.RestrictedByClient:
                    await _paymentPopups.ShowPaymentsRestrictedPopup(this);
                    break;
                case PaymentFlowStatus.RestrictedByServer:
                    await _paymentPopups.ShowPurchaseFailedPopup(this, string.Empty);
                    break;
                case PaymentFlowStatus.CreateTransactionFailed:
                    // Only this error ends the flow (with None); other transaction-creation errors
                    // show a generic failure and keep the page open.
                    if (Equals(paymentResult.CreateTransactionResult.Error, "MONETIZATION_FEATURE_ALREADY_PURCHASED"))
                    {
                        await ShowYouAlreadyBoughtPopup();
                        _resultTcs.TrySetResult(new BuyResult {Type = BuyRespinType.None});
                    }
                    else
                    {
                        await _paymentPopups.ShowPurchaseFailedPopup(this, string.Empty);
                    }
                    break;
                case PaymentFlowStatus.Completed:
                    OnPurchaseSuccess();
                    break;
                case PaymentFlowStatus.Failed:
                    // Called without awaiting, so the in-progress signal below can be set while
                    // its popup is still open.
                    OnPurchaseFailed(paymentResult.Payment);
                    break;
            }

            if (IsControllerAlive)
            {
                _isPurchaseInProgressTcs.SetResult();
            }
        }

        private async Task OnBonusRecovered()
        {
            Log.Info(LogCategory.Payments, "Golden Spin recovered");
            _cancelPaymentCts.Cancel();
            // Waits for a running purchase to settle so success isn't applied while its result is
            // still being handled.
            await _isPurchaseInProgressTcs.Task;
            if (!_isBought && IsControllerAlive)
            {
                OnPurchaseSuccess();
                // Awaits the controller's own result after granting the spin.
                if (IsControllerAlive)
                    await Result;
            }
        }

        private void OnPurchaseSuccess()
        {
            Log.Info(LogCategory.Feature | LogCategory.Payments, "Purchase completed");
            // Removed here so a recovery after a normal success can't fire again.
            _bonusPurchaseRecoverService.RemoveBonusHandler(BonusTypeId.GoldenSpin);
            _isBought = true;
            _trsService.UpdateLoyaltyStatus();
            // Ends the controller with a golden spin; a result already set by another path stays
            // unchanged.
            _resultTcs.TrySetResult(new BuyResult {Type = BuyRespinType.GoldenSpin});
        }

        private async void OnPurchaseFailed(IPayment<PaymentExtra> payment)
        {
            Log.Warn(LogCategory.Feature | LogCategory.Payments, "Purchase failed");
            await _paymentPopups.ChooseAndShowPurchaseFailedPopup(this, payment);
            // The controller ends only when the store purchase completed and verification was
            // sent; otherwise the page stays open for a retry.
            if (payment.Purchase != null && payment.Purchase.Status == PurchaseStatus.COMPLETED &&
                payment.VerifyStatus != VerifyStatus.NotSent)
            {
                _resultTcs.TrySetResult(new BuyResult {Type = BuyRespinType.None});
            }
        }
        
        private async Task ShowYouAlreadyBoughtPopup()
        {
            await this.CreateAndShowPopup(_overlayFactory,
                () => _uiFactory
                    .CreateAndInitialize<PaymentResultPopup>()
                    .AsMediumOops(TextResources.AppResources.Popups_title_SpaceOopsDots,
                        TextResources.AppResources.Popups_line_YouHaveAlreadyPlayedBounusOnAnotherDevice,
                        TextResources.AppResources.Popups_btnName_Ok));
        }
    }
}
