/*
 * Runs the paid machine-unlock dialog for the assigned Game and reports the outcome through
 * Complete with a MachineUnlockResult. OnStart fetches the unlock payment page, picks the option
 * whose sub id matches Game.GameId, fills the popup with its cost and a config-driven description,
 * then waits for the popup to close. A Buy click runs BuyMachineUnlock, which executes the payment
 * flow and branches on its status to success, failure or info popups. The two paths share
 * _closePopupCts: OnStart creates it while the popup is shown, and ClosePopup cancels it to
 * dismiss the popup from the purchase handlers.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Evtero;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Analytics.EventStreaming;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.Analytics.Ext;
using BRITEVEX.Shared.Benefits;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Games.API.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Logging;
using BRITEVEX.Shared.Payments.Model;
using BRITEVEX.Shared.Payments.Service;
using BRITEVEX.Shared.Payments.View;
using BRITEVEX.Shared.Resources;
using BRITEVEX.Shared.TotalRewardsSocial;
using BRITEVEX.Shared.TotalRewardsSocial.Service;
using DynamicConfig;
using GameModel = BRITEVEX.Shared.Common.Model.GameModel;

namespace BRITEVEX.Shared.Payments.Controller
{
    public class BuyMachineUnlockController : ControllerWithResultBase<MachineUnlockResult>
    {
        private readonly PaymentFlow _paymentFlow;
        private readonly PaymentSystem _paymentSystem;
        private readonly PaymentPopups _paymentPopups;
        private readonly UIFactory _uiFactory;
        private readonly IOverlayFactory _overlayFactory;
        private readonly IDynamicConfig _dynamicConfig;
        private readonly RenvatraAnalytics _analytics;
        private readonly IAdx _adx;
        private readonly TrsService _trsService;
        private readonly TrsUiCustomizer _trsUiCustomizer;
        private readonly BenefitsUICustomizer _benefitsUiCustomizer;
        private BuyMachineUnlockPopup _popup;
        /// <summary>
        /// Non-null only while OnStart is awaiting the popup, so ClosePopup dismisses the dialog
        /// only during that window and does nothing otherwise.
        /// </summary>
        private CancellationTokenSource _closePopupCts;

        /// <summary>
        /// Must be set before OnInitialize, which hands it to the popup; GameId selects the payment
        /// option and the config key, and Name appears in the tracked UI paths.
        /// </summary>
        public GameModel Game;

        public BuyMachineUnlockController(
            PaymentFlow paymentFlow,
            PaymentSystem paymentSystem,
            PaymentPopups paymentPopups,
            UIFactory uiFactory,
            IOverlayFactory overlayFactory,
            IDynamicConfig dynamicConfig,
            RenvatraAnalytics analytics,
            IAdx adx,
            TrsService trsService,
            TrsUiCustomizer trsUiCustomizer,
            BenefitsUICustomizer benefitsUiCustomizer)
        {
            _paymentFlow = paymentFlow;
            _paymentSystem = paymentSystem;
            _paymentPopups = paymentPopups;
            _uiFactory = uiFactory;
            _overlayFactory = overlayFactory;
            _dynamicConfig = dynamicConfig;
            _analytics = analytics;
            _adx = adx;
            _trsService = trsService;
            _trsUiCustomizer = trsUiCustomizer;
            _benefitsUiCustomizer = benefitsUiCustomizer;
        }

        protected override void OnInitialize()
        {
            // The popup is created once here and reused by OnStart; OnDispose releases it.
            _popup = _uiFactory.CreateAndInitialize<BuyMachineUnlockPopup>();
            _benefitsUiCustomizer.ApplyBenefits(_popup);
            _popup.GameInfo = Game;
        }

        protected override async void OnStart()
        {
            PaymentPage<GameData> paymentPage;

            // The overlay is disposed when the block ends, including when the fetch throws.
            using (_overlayFactory.Show(ViewContext))
            {
                try
                {
                    paymentPage = await _paymentSystem.GetPaymentPage<GameData>(
                        PaymentPageType.UnlockMachine,
                        new KeyValuePair<string, string>[0],
                        ViewContext,
                        StopToken);
                }
                catch (Exception e) when (!(e is OperationCanceledException))
                {
                    // Only non-cancellation errors reach here; they become a null page so the
                    // failure branch below handles them, while cancellation is not caught.
                    ControllerBase.Log.Warn(LogCategory.Feature | LogCategory.Payments, $"Unable to get payment page: {e}");
                    paymentPage = null;
                }
            }

            Option<GameData> option;

            // Fails when the page or its options are missing or no option matches, e.g. options
            // with sub ids 7 and 9 and GameId 12 gives a null option.
            if (paymentPage == null || paymentPage.options == null || (option = paymentPage.options.Find(o => o.skuData.data.gameSubId == Game.GameId)) == null)
            {
                ControllerBase.Log.Warn(LogCategory.Feature | LogCategory.Payments, "Unable to display monetization dialog");
                // No option exists on this path, so the failure event carries empty ids and a zero
                // cost.
                _analytics.LogEvent(() => new MonetizationDialogImpressionFailEvent(string.Empty, string.Empty, 0d, null));
                await _paymentPopups.ShowPurchaseFailedPopup(this);
                Complete(new MachineUnlockResult { IsUnlocked = false });
                return;
            }

            _analytics.LogEvent(() => new MonetizationDialogImpressionSuccessEvent(paymentPage.GetBackgroundUrl(), option.skuData.id.ToString(), option.cost, null));

            string unlockMachineDesc;

            // For GameId 12 the key is "unlock_machine_descriptions:12"; a missing key yields an
            // empty description rather than an error.
            if (!_dynamicConfig.TryGet($"unlock_machine_descriptions:{Game.GameId}", out unlockMachineDesc))
            {
                unlockMachineDesc = string.Empty;
            }

            IDisposable loadingUIDialog;

            using (loadingUIDialog = _overlayFactory.Show(ViewContext))
            {
                await _popup.Initialize(option.cost, unlockMachineDesc);
            }

            _trsUiCustomizer.Customize(_popup, option.srPoints);

            // Kept in a variable so the same delegate can be unsubscribed in the finally block.
            Action buyMachineUnlock = () => BuyMachineUnlock(paymentPage, option);
            _popup.BuyClicked += buyMachineUnlock;

            try
            {
                _closePopupCts = new CancellationTokenSource();
                // Linking means either stopping the controller or calling ClosePopup dismisses the
                // popup.
                var cts = CancellationTokenSource.CreateLinkedTokenSource(StopToken, _closePopupCts.Token);

                _analytics.TrackUI($"/pay-to-unlock/{Game.Name}/unlock-now-machine-pop-up/");

                OperationResult<Unit> popupResult = await ViewContext.Show(_popup, cts.Token);

                // if popup closed by any gesture not from Buy button click
                if (popupResult.IsCompleted)
                {
                    Complete(new MachineUnlockResult { IsUnlocked = false });
                    _analytics.LogEvent(() => new MonetizationDialogUserActionCancelledEvent(paymentPage.GetBackgroundUrl(), option.skuData.id.ToString(), option.cost, null));
                }
            }
            finally
            {
                // Clearing the field makes later ClosePopup calls no-ops, and unsubscribing stops
                // Buy clicks from starting another payment once the dialog has ended.
                _closePopupCts = null;
                _popup.BuyClicked -= buyMachineUnlock;
            }
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
            // Releases the popup created in OnInitialize.
            _popup.Dispose();
        }

        /// <summary>
        /// Runs as the popup's BuyClicked handler, so it is async void and its outcomes are
        /// reported through Complete or popups, not a return value.
        /// </summary>
        private async void BuyMachineUnlock(PaymentPage<GameData> paymentPage, Option<GameData> option)
        {
            _analytics.LogEvent(() => new MonetizationDialogUserActionCompletedEvent(paymentPage.GetBackgroundUrl(), option.skuData.id.ToString(), option.cost, null));

            PaymentFlowResult paymentFlowResult;

            using (_overlayFactory.Show(ViewContext))
            {
                // The transaction factory is passed as a delegate and carries the page and option
                // ids, so the transaction is tied to the exact option shown in the dialog.
                paymentFlowResult = await _paymentFlow.Buy(
                    PaymentType.UnlockMachine,
                    option.mobileProductName,
                    option.cost,
                    createTransaction: () => _paymentSystem.CreateTransaction(PaymentType.UnlockMachine, option.mobileProductName, option.cost, paymentPage.pageId, option.optionId, TransactionSourceType.BuyMachineUnlockDialog));
            }

            ControllerBase.Log.Info(LogCategory.Feature | LogCategory.Payments, $"PaymentFlow result status {paymentFlowResult.Status} after buying machine unlock");

            // The restricted statuses and non-duplicate transaction failures show a popup but
            // neither close the dialog nor call Complete, so the unlock popup stays up; statuses
            // not listed do nothing.
            switch (paymentFlowResult.Status)
            {
                case (PaymentFlowStatus.RestrictedByClient):
                    await _paymentPopups.ShowPaymentsRestrictedPopup(this);
                    break;
                case (PaymentFlowStatus.RestrictedByServer):
                    await _paymentPopups.ShowPurchaseFailedPopup(this);
                    break;
                case (PaymentFlowStatus.CreateTransactionFailed):
                    // This server error code means the machine is already owned, so a dedicated
                    // message replaces the generic failure popup.
                    if (paymentFlowResult.CreateTransactionResult.Error == "MONETIZATION_FEATURE_ALREADY_PURCHASED")
                    {
                        await ShowYouAlreadyBoughtPopup();
                    }
                    else
                    {
                        await _paymentPopups.ShowPurchaseFailedPopup(this);
                    }
                    break;
                case (PaymentFlowStatus.Completed):
                    await OnPurchaseCompleted();
                    break;
                case (PaymentFlowStatus.Failed):
                    await OnPurchaseFailed(paymentFlowResult.Payment);
                    break;
            }
        }

        /// <summary>
        /// Closes the unlock dialog first, which ends OnStart's await, then sends the ad event
        /// under an overlay before offering the "it is yours" popup.
        /// </summary>
        private async Task OnPurchaseCompleted()
        {
            ControllerBase.Log.Info(LogCategory.Feature | LogCategory.Payments, "Purchase completed");

            _trsService.UpdateLoyaltyStatus();

            ClosePopup();

            using (_overlayFactory.Show(ViewContext))
            {
                await _adx.SendEvent("machine_unlock_paid");
            }

            _analytics.TrackUI($"/pay-to-unlock/{Game.Name}/unlock-now-machine-pop-up/new-game-opened-pop-up/");

            // If creating this popup is cancelled, playNow stays false but the result still
            // reports the machine as unlocked.
            OperationResult<ItIsYoursPopup> result = await this.Create(_overlayFactory, () => _uiFactory.CreateAndInitialize<ItIsYoursPopup>());

            var playNow = false;

            if (!result.IsCancelled)
            {
                // Disposing the result popup here ties its lifetime to this block.
                using (var popup = result.Result)
                {
                    using (_overlayFactory.Show(ViewContext))
                    {
                        await popup.Initialize(Game);
                    }

                    OperationResult<Unit> popupResult = await ViewContext.Show(popup, StopToken);

                    // PlayNow is true only when the popup's result reports completion.
                    playNow = popupResult.IsCompleted;
                }
            }

            Complete(new MachineUnlockResult() { IsUnlocked = true, PlayNow = playNow });
        }

        private async Task OnPurchaseFailed(IPayment payment)
        {
            ControllerBase.Log.Warn(LogCategory.Feature | LogCategory.Payments, "Purchase failed");

            // True when the store purchase was saved but not yet consumed; in that case the dialog
            // is closed and the controller completes, otherwise it stays open after the failure
            // popup.
            var purchaseWasPerformedByPlayerWithoutVerificationAndWasSaved = payment.Purchase != null
                && payment.Purchase.Status == InAppPurchases.PurchaseStatus.Saved
                && payment.VerifyStatus != InAppPurchases.VerifyStatus.PurchaseWasAlreadyConsumed;

            if (purchaseWasPerformedByPlayerWithoutVerificationAndWasSaved)
            {
                // Close machine unlock dialog
                ClosePopup();
            }

            // The failure popup variant is chosen from the payment's details, so the same call
            // covers both branches.
            await _paymentPopups.ChooseAndShowPurchaseFailedPopup(this, payment);

            if (purchaseWasPerformedByPlayerWithoutVerificationAndWasSaved)
            {
                // Completion waits until the failure popup has been dismissed.
                Complete(new MachineUnlockResult { IsUnlocked = false });
            }
        }

        private async Task ShowYouAlreadyBoughtPopup()
        {
            // The popup is built lazily through the factory delegate below.
            await this.CreateAndShowPopup(_overlayFactory, () => Popup());
        }

        private Popup<Unit> Popup()
        {
            // Builds the medium "oops" popup with the already-bought message and a single OK
            // button.
            return _uiFactory.CreateAndInitialize<PaymentResultPopup>()
                .AsMediumOops(AppResources.Popups_title_OopsWithDots, AppResources.Popups_line_YouHaveAlreadyBoughtThisMachine, AppResources.Popups_btnName_Ok);
        }

        private void ClosePopup()
        {
            // The field is copied first so the null check and Cancel act on the same instance even
            // if OnStart clears the field in between.
            var closePopupCts = _closePopupCts;
            closePopupCts?.Cancel();
        }
    }
}
