/*
 * Fetches a respin mega-bonus payment page, and a golden spin page too when RequestGoldenSpin is
 * set, then logs impressions and raises PaymentPagesReceived so a view can offer the first option
 * of each. OnStart then waits on _resultTcs, which purchases, failures and the cancel confirmation
 * resolve through TrySetResult, so the first outcome wins. BuyRespin, BuyGoldenSpin and Cancel
 * rely on fields filled in OnStart, so they only work after PaymentPagesReceived has fired. Cancel
 * shows an are-you-sure popup whose button can itself start a purchase. A successful purchase
 * closes that popup through _closePopupCts.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Analytics.EventStreaming;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Logging;
using BRITEVEX.Shared.Payments.Model;
using BRITEVEX.Shared.Payments.Service;
using BRITEVEX.Shared.Payments.View;
using BRITEVEX.Shared.Resources;
using BRITEVEX.Shared.TotalRewardsSocial.Service;
using Evtero;

namespace BRITEVEX.Shared.Payments.Controller
{
    public class BuyRespinMegaBonusController : ControllerWithResultBase<BuyResult>
    {
        private readonly PaymentFlow _paymentFlow;
        private readonly PaymentSystem _paymentSystem;
        private readonly PaymentPopups _paymentPopups;
        private readonly UIFactory _uiFactory;
        private readonly IOverlayFactory _overlayFactory;
        private readonly RenvatraAnalytics _analytics;
        private readonly IAdx _adx;
        private readonly TrsService _trsService;

        /// <summary>
        /// Created in OnStart just before PaymentPagesReceived is raised; every outcome uses
        /// TrySetResult, so after the first result later ones are ignored without throwing.
        /// </summary>
        private TaskCompletionSource<BuyResult> _resultTcs;
        /// <summary>
        /// Non-null only while the are-you-sure popup is on screen; OnPurchaseCompleted cancels it
        /// to close that popup after a successful buy.
        /// </summary>
        private CancellationTokenSource _closePopupCts;

        private PaymentPage<object> _respinPaymentPage;
        private Option<object> _respinOption;
        /// <summary>
        /// Null until Cancel sets it, so purchase analytics from the main dialog carry null and
        /// later ones carry the popup name; nothing here resets it.
        /// </summary>
        private string _dialogName;

        private PaymentPage<object> _goldenSpinPaymentPage;
        private Option<object> _goldenSpinOption;
        /// <summary>
        /// Must be set before OnStart runs: it decides whether a second page is fetched and which
        /// option Cancel reports and buys.
        /// </summary>
        public bool RequestGoldenSpin;



        /// <summary>
        /// Initialised with an empty handler so raising the event without subscribers does not
        /// throw.
        /// </summary>
        public event Action<Option<object>, Option<object>> PaymentPagesReceived = (param0, param1) => { };

        public BuyRespinMegaBonusController(
            PaymentFlow paymentFlow,
            PaymentSystem paymentSystem,
            PaymentPopups paymentPopups,
            UIFactory uiFactory,
            IOverlayFactory overlayFactory,
            RenvatraAnalytics analytics,
            IAdx adx, TrsService trsService)
        {
            _paymentFlow = paymentFlow;
            _paymentSystem = paymentSystem;
            _paymentPopups = paymentPopups;
            _uiFactory = uiFactory;
            _overlayFactory = overlayFactory;
            _analytics = analytics;
            _adx = adx;
            _trsService = trsService;
        }

        protected override void OnInitialize()
        {
        }

        protected override async void OnStart()
        {
            PaymentPage<object> respinPaymentPage;
            PaymentPage<object> goldenSpinPaymentPage;
            // The overlay stays up while both pages load and is disposed only after both awaits
            // finish.
            using (_overlayFactory.Show(ViewContext))
            {
                // Both requests are started before either is awaited, so they run concurrently.
                var respinPaymentPageTask = _paymentSystem.GetPaymentPage<object>(PaymentPageType.ReSpinMegaBonus, new KeyValuePair<string, string>[0],
                    ViewContext, StopToken);

                Task<PaymentPage<object>> goldenSpinPaymentPageTask;
                if (RequestGoldenSpin)
                {
                    goldenSpinPaymentPageTask = _paymentSystem.GetPaymentPage<object>(
                        PaymentPageType.GoldenSpin,
                        new KeyValuePair<string, string>[0],
                        ViewContext, StopToken);
                }
                else
                {
                    // Without a golden spin request the respin task is reused, so awaiting it
                    // twice yields the same page and the golden spin fields end up mirroring the
                    // respin page and option.
                    goldenSpinPaymentPageTask = respinPaymentPageTask;
                }

                respinPaymentPage = await respinPaymentPageTask;
                goldenSpinPaymentPage = await goldenSpinPaymentPageTask;
            }
            // A null page or an empty option list on either page ends the controller with None
            // before the event is raised, so no purchase can start.
            if (respinPaymentPage == null || respinPaymentPage.options == null ||
                    respinPaymentPage.options.Count == 0
                    || goldenSpinPaymentPage == null || goldenSpinPaymentPage.options == null ||
                    goldenSpinPaymentPage.options.Count == 0)
            {
                Log.Warn(LogCategory.Feature | LogCategory.Payments, "Unable to display monetization dialog");
                // No page is available here, so the failure event carries empty strings and zero
                // cost.
                _analytics.LogEvent(()=>new MonetizationDialogImpressionFailEvent(string.Empty, string.Empty, 0d));
                Complete(new BuyResult { Type = BuyRespinType.None });
                return;
            }

            _respinPaymentPage = respinPaymentPage;
            // Only the first option of each page is offered and bought.
            _respinOption = respinPaymentPage.options[0];
            _analytics.LogEvent(()=>new MonetizationDialogImpressionSuccessEvent(
                _respinPaymentPage.GetBackgroundUrl(),
                _respinOption.skuData.id.ToString(),
                _respinOption.cost));

            _goldenSpinPaymentPage = goldenSpinPaymentPage;
            _goldenSpinOption = goldenSpinPaymentPage.options[0];
            _analytics.LogEvent(()=>new MonetizationDialogImpressionSuccessEvent(
                _goldenSpinPaymentPage.GetBackgroundUrl(),
                _goldenSpinOption.skuData.id.ToString(),
                _goldenSpinOption.cost));

            // Created before raising the event so a handler that calls Buy or Cancel synchronously
            // already finds it.
            _resultTcs = new TaskCompletionSource<BuyResult>();
            PaymentPagesReceived(_respinOption, _goldenSpinOption);

            BuyResult result;
            try
            {
                result = await _resultTcs.Task;
            }
            catch (OperationCanceledException)
            {
                Log.Warn(LogCategory.Feature | LogCategory.Payments, "Cancelled Buy result");
                result = null;
            }
            
            Complete(result ?? new BuyResult { Type = BuyRespinType.None });
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
        }

        public void BuyRespin()
        {
            BuyRespinMegaBonus(_respinPaymentPage, _respinOption, PaymentType.ReSpinMegaBonus, TransactionSourceType.RespinMegaBonusDialog);
        }

        public void BuyGoldenSpin()
        {
            // When RequestGoldenSpin is false the golden spin fields hold the respin page and
            // option, so this sends the respin option with PaymentType.GoldenSpin.
            BuyRespinMegaBonus(_goldenSpinPaymentPage, _goldenSpinOption, PaymentType.GoldenSpin, TransactionSourceType.GoldenSpinMegaBonus);
        }

        /// <summary>
        /// maxValue is passed to the popup together with the golden spin cost; the first cancel
        /// event reports the product selected by RequestGoldenSpin.
        /// </summary>
        public async void Cancel(double maxValue)
        {
            // For analytics
            var paymentPage = RequestGoldenSpin ? _goldenSpinPaymentPage : _respinPaymentPage;
            var option = RequestGoldenSpin ? _goldenSpinOption : _respinOption;

            _analytics.LogEvent(()=>new MonetizationDialogUserActionCancelledEvent(
                paymentPage.GetBackgroundUrl(),
                option.skuData.id.ToString(),
                option.cost));
            
            // The price shown is always taken from _goldenSpinOption, which equals the respin
            // option when no golden spin page was requested.
            var areYouSureResult = await this.Create(_overlayFactory, () => _uiFactory.CreateAndInitialize<AreYouSurePopup>().With(maxValue, _goldenSpinOption.cost));
            // If the popup could not be created, the dialog resolves as a plain cancel with None.
            if (areYouSureResult.IsCancelled)
            {
                _resultTcs.TrySetResult(new BuyResult { Type = BuyRespinType.None });
                return;
            }

            using (var areYouSurePopup = areYouSureResult.Result)
            {
                // The popup's buy button starts a purchase that runs on its own while the popup
                // stays open until OnPurchaseCompleted cancels _closePopupCts.
                areYouSurePopup.BuyRespinMegaBonusClick += () =>
                {
                    if (RequestGoldenSpin)
                    {
                        BuyGoldenSpin();
                    }
                    else
                    {
                        BuyRespin();
                    }
                };

                try
                {
                    _dialogName = "Are You Sure";
                    _closePopupCts = new CancellationTokenSource();
                    // The linked token closes the popup either when the controller stops or when a
                    // purchase completes.
                    var token = CancellationTokenSource.CreateLinkedTokenSource(StopToken, _closePopupCts.Token);
                    var result = await ViewContext.Show(areYouSurePopup, token.Token);
                    
                    // Only a popup closed normally resolves None and logs a second cancel event
                    // tagged with the dialog name; if a purchase already set the result,
                    // TrySetResult does nothing.
                    if (result.IsCompleted)
                    {
                        _resultTcs.TrySetResult(new BuyResult { Type = BuyRespinType.None });

                        _analytics.LogEvent(()=>new MonetizationDialogUserActionCancelledEvent(
                            _goldenSpinPaymentPage.localizedImagesUrls?.backgroundUrl ?? "",
                            _goldenSpinOption.skuData.id.ToString(),
                            _goldenSpinOption.cost,
                            _dialogName));
                    }
                }
                finally
                {
                    // Cleared so a purchase finishing after the popup closed has nothing to
                    // cancel, thanks to the null-conditional call in OnPurchaseCompleted.
                    _closePopupCts = null;
                }
            }
        }

        /// <summary>
        /// Logs the user's accept action, then runs the payment flow under an overlay; the
        /// transaction is built in a lambda so PaymentFlow decides when it is created, using the
        /// page id and option id of the offer shown.
        /// </summary>
        private async void BuyRespinMegaBonus(PaymentPage<object> paymentPage, Option<object> option, PaymentType paymentType, TransactionSourceType transactionSourceType)
        {
            _analytics.LogEvent(()=>new MonetizationDialogUserActionCompletedEvent(
                paymentPage.GetBackgroundUrl(),
                option.skuData.id.ToString(),
                option.cost,
                _dialogName));

            PaymentFlowResult result;
            using (_overlayFactory.Show(ViewContext))
            {
                result = await _paymentFlow.Buy(paymentType,
                    option.mobileProductName,
                    option.cost,
                    () => _paymentSystem.CreateTransaction(paymentType, option.mobileProductName, option.cost,
                        paymentPage.pageId,
                        option.optionId, transactionSourceType, new KeyValuePair<string, string>[0]));
            }

            Log.Info(LogCategory.Feature | LogCategory.Payments, $"PaymentFlow result status {result.Status} after buying {paymentType}");
            // Restricted and generic transaction failures only show a popup and leave _resultTcs
            // unresolved, so the dialog stays open for another attempt; completion, the
            // already-purchased error and Failed resolve it.
            switch (result.Status)
            {
                case PaymentFlowStatus.RestrictedByClient:
                    await _paymentPopups.ShowPaymentsRestrictedPopup(this);
                    break;

                case PaymentFlowStatus.RestrictedByServer:
                    await _paymentPopups.ShowPurchaseFailedPopup(this);
                    break;

                case PaymentFlowStatus.CreateTransactionFailed:
                    
                    // Exact string match on the server error; any other error falls through to the
                    // generic failure popup.
                    if (result.CreateTransactionResult.Error == "MONETIZATION_FEATURE_ALREADY_PURCHASED")
                    {
                        await ShowYouAlreadyBoughtPopup();
                        _resultTcs.TrySetResult(new BuyResult { Type = BuyRespinType.None });
                    }
                    else
                    {
                        await _paymentPopups.ShowPurchaseFailedPopup(this);
                    }
                    
                    break;

                case PaymentFlowStatus.Completed:
                    await OnPurchaseCompleted(result.Payment, option);
                    break;

                case PaymentFlowStatus.Failed:
                    await _paymentPopups.ChooseAndShowPurchaseFailedPopup(this, result.Payment);
                    _resultTcs.TrySetResult(new BuyResult { Type = BuyRespinType.None });
                    break;
            }
        }

        private async Task OnPurchaseCompleted(IPayment payment, Option<object> option)
        {
            Log.Info(LogCategory.Feature | LogCategory.Payments, "Purchase completed");
            using (_overlayFactory.Show(ViewContext))
            {
                await _adx.SendEvent("respin_megabonus_paid");
            }

            // Closes the are-you-sure popup if it is showing, since its Show call is waiting on a
            // token linked to this source.
            _closePopupCts?.Cancel();
            _closePopupCts = null;
            
            _trsService.UpdateLoyaltyStatus();
            // Any payment type other than ReSpinMegaBonus maps to GoldenSpin; SrPoints comes from
            // the option that was bought.
            _resultTcs.TrySetResult(new BuyResult
            {
                Type = payment.PaymentType == PaymentType.ReSpinMegaBonus
                    ? BuyRespinType.Respin
                    : BuyRespinType.GoldenSpin,
                SrPoints = option.srPoints
            });
        }

        /// <summary>
        /// Shown when the server reports the feature as already purchased, before the dialog
        /// resolves with None.
        /// </summary>
        private async Task ShowYouAlreadyBoughtPopup()
        {
            await this.CreateAndShowPopup(_overlayFactory, () => _uiFactory.CreateAndInitialize<PaymentResultPopup>()
                .AsMediumOops(
                    AppResources.Popups_title_SpaceOopsDots,
                    AppResources.Popups_line_YouHaveAlreadyPlayedBounusOnAnotherDevice,
                    AppResources.Popups_btnName_Ok));
        }
    }
}
