/*
 * Runs the paid replay-bonus offer shown after a bonus game ends. OnStart fetches a payment page
 * behind an overlay, builds and shows the offer popup, and wires the popup's TryAgain event to
 * BuyReplayBonus. BuyReplayBonus runs the payment flow and turns its status into follow-up popups
 * and/or a ReplayBonusResult passed to Complete. The two methods share _closePopupCts: OnStart
 * creates it while the popup is shown and clears it afterwards, and ClosePopup cancels it to close
 * the popup after a completed or verify-failed purchase. Formula and TotalWin are read in OnStart
 * and GameId in BuyReplayBonus, so they need values before the controller starts.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using InAppPurchases;
using Evtero;
using SYDENOR.Common.Extensions;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.Assets;
using BRITEVEX.Shared.Benefits;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Logging;
using BRITEVEX.Shared.Payments.Model;
using BRITEVEX.Shared.Payments.Service;
using BRITEVEX.Shared.Payments.View;
using BRITEVEX.Shared.Resources;
using BRITEVEX.Shared.Settings;
using BRITEVEX.Shared.TotalRewardsSocial;
using BRITEVEX.Shared.TotalRewardsSocial.Service;
using SYDENOR.Common.Controllers.Infra;
using System;
using BRITEVEX.Shared.Payments.Controller;

namespace BRITEVEX.Shared.Payments.Controller
{
    // Логика покупки реплей бонуса после завершения бонуса
    public class BuyReplayBonusController : UIControllerWithResultBase<ReplayBonusResult>, ICommandFactoryAware
    {
        private readonly PaymentFlow _paymentFlow;
        private readonly PaymentSystem _paymentSystem;
        private readonly PaymentPopups _paymentPopups;
        private readonly GameSession _gameSession;
        private readonly RenvatraAnalytics _analytics;
        private readonly GamerSettings _gamerSettings;
        private readonly TrsService _trsService;
        private readonly TrsUiCustomizer _trsUiCustomizer;
        private readonly BenefitsUICustomizer _benefitsUiCustomizer;
        private readonly ICommandFactory _commandFactory;
        /// <summary>
        /// Non-null only while OnStart is showing the popup; cancelling it ends ViewContext.Show
        /// through the linked token.
        /// </summary>
        private CancellationTokenSource _closePopupCts;
        public string Formula;
        /// <summary>
        /// Passed to the popup's WithCoins and shown as the amount won.
        /// </summary>
        public double TotalWin;
        /// <summary>
        /// Sent to the server as the gameSubId transaction parameter.
        /// </summary>
        public int GameId;

        public BuyReplayBonusController(PaymentFlow paymentFlow, PaymentSystem paymentSystem, PaymentPopups paymentPopups, GameSession gameSession,
            UIFactory uiFactory, IOverlayFactory overlayFactory, RenvatraAnalytics analytics, GamerSettings gamerSettings, TrsService trsService,
            TrsUiCustomizer trsUiCustomizer, BenefitsUICustomizer benefitsUiCustomizer, ICommandFactory commandFactory)
            : base(uiFactory, overlayFactory)
        {
            _paymentFlow = paymentFlow;
            _paymentSystem = paymentSystem;
            _paymentPopups = paymentPopups;
            _gameSession = gameSession;
            _analytics = analytics;
            _gamerSettings = gamerSettings;
            _trsService = trsService;
            _trsUiCustomizer = trsUiCustomizer;
            _benefitsUiCustomizer = benefitsUiCustomizer;
            _commandFactory = commandFactory;
        }

        public override bool HasFastInitialization { get { return true; } }

        public ICommandFactory CommandFactory { get { return _commandFactory; } }

        protected override void OnInitialize() { }

        protected override async void OnStart()
        {
            Action tryAgainHandler;

            PaymentPage<object> paymentPage;
            // The overlay covers the view only while the page is fetched and is disposed when the
            // using block ends.
            using (_overlayFactory.Show(ViewContext))
            {
                paymentPage = await _paymentSystem.GetPaymentPage<object>(PaymentPageType.ReplayBonusGame, new KeyValuePair<string, string>[0], ViewContext, StopToken);
            }

            // A missing page, missing options or an empty option list logs an impression failure
            // and completes with a null result without showing any popup.
            if (paymentPage == null || paymentPage.options == null || paymentPage.options.Count == 0)
            {
                Log.Warn(LogCategory.Feature | LogCategory.Payments, "Unable to display monetization dialog");
                _analytics.LogEvent(() => new MonetizationDialogImpressionFailEvent(string.Empty, string.Empty, 0, null));
                Complete(null);
                return;
            }

            // If popup creation does not complete, for example because it was stopped, the same
            // failure event and null result are used.
            var popupResult = await this.CreateRemote(CreateBuyReplayBonusPopup, true);
            if (popupResult.IsCompleted == false)
            {
                _analytics.LogEvent(() => new MonetizationDialogImpressionFailEvent(string.Empty, string.Empty, 0, null));
                Complete(null);
                return;
            }

            var buyReplayBonusPopup = popupResult.Result;
            _benefitsUiCustomizer.ApplyBenefits(buyReplayBonusPopup);
            // Only the first option is offered, even if the page returns several.
            var option = paymentPage.options[0];
            _analytics.LogEvent(() => new MonetizationDialogImpressionSuccessEvent(paymentPage.GetBackgroundUrl(), option.skuData.id.ToString(), option.cost, null));
            _closePopupCts = new CancellationTokenSource();
            // Either stopping the controller or ClosePopup cancels this token and so closes the
            // popup.
            var linkedCts = CancellationTokenSource.CreateLinkedTokenSource(StopToken, _closePopupCts.Token);
            // Kept in a local so the same delegate instance can be unsubscribed in the finally
            // block; each TryAgain starts a separate purchase attempt.
            tryAgainHandler = () => BuyReplayBonus(paymentPage, option);
            buyReplayBonusPopup.TryAgain += tryAgainHandler;

            try
            {
                // The second-chance question is used only when the game session does not enable
                // the specific replay-bonus message.
                buyReplayBonusPopup.WithCost(option.cost)
                    .UseSecondChanceQuestion(!_gameSession.IsFeatureEnabled(GameFeature.ReplayBonusSpecificMessage))
                    .WithCoins(TotalWin)
                    .WithFormula(Formula);
                _trsUiCustomizer.Customize(buyReplayBonusPopup, option.srPoints);
                var replayBonusAction = await ViewContext.Show(buyReplayBonusPopup, linkedCts.Token);
                // Sharing is reported only when the popup returned a result rather than being
                // cancelled.
                var share = buyReplayBonusPopup.Share && replayBonusAction.IsCancelled == false;
                // A cancellation from ClosePopup also lands here, after BuyReplayBonus has already
                // called Complete. Any other popup result leaves completion to the purchase path.
                var backToGame = replayBonusAction.IsCancelled || replayBonusAction.Result == ReplayBonusPopupResult.BackToGame;
                if (backToGame)
                {
                    Complete(new ReplayBonusResult { ReplayBonus = false, Share = share });
                    _analytics.LogEvent(() => new MonetizationDialogUserActionCancelledEvent(paymentPage.GetBackgroundUrl(), option.skuData.id.ToString(), option.cost, null));
                }
            }
            finally
            {
                // Cleared so a later ClosePopup call does nothing once the popup is gone.
                _closePopupCts = null;
                buyReplayBonusPopup.TryAgain -= tryAgainHandler;
            }
        }

        protected override void OnStop() { }

        protected override void OnDispose() { }

        /// <summary>
        /// Invoked from the popup's TryAgain event while the popup stays open, so a failed attempt
        /// can be retried from the same popup.
        /// </summary>
        private async void BuyReplayBonus(PaymentPage<object> paymentPage, Option<object> option)
        {
            _analytics.LogEvent(() => new MonetizationDialogUserActionCompletedEvent(paymentPage.GetBackgroundUrl(), option.skuData.id.ToString(), option.cost, null));
            PaymentFlowResult paymentFlowResult;
            using (_overlayFactory.Show(ViewContext))
            {
                // gameSubId carries this controller's GameId as a string, for example 7 becomes
                // "7".
                var createTransactionAdditionalParams = new KeyValuePair<string, string>[]
                {
                    new KeyValuePair<string, string>("gameId", "2"),
                    new KeyValuePair<string, string>("gameSubId", GameId.ToString())
                };
                // Transaction creation is passed as a delegate, so the payment flow decides
                // whether and when to create it.
                paymentFlowResult = await _paymentFlow.Buy(PaymentType.ReplayBonusGame, option.mobileProductName, option.cost, () => _paymentSystem.CreateTransaction(PaymentType.ReplayBonusGame, 
                    option.mobileProductName, option.cost, paymentPage.pageId, option.optionId, TransactionSourceType.ReplayBonusDialog, 
                    createTransactionAdditionalParams));
            }

            Log.Info(LogCategory.Feature | LogCategory.Payments, string.Format("PaymentFlow result status {0} after buying replay bonus", paymentFlowResult.Status));
            var status = paymentFlowResult.Status;
            // Restricted and failed statuses only show a popup and leave the controller open for
            // another try. Statuses not listed here do nothing.
            switch (status)
            {
                case PaymentFlowStatus.RestrictedByClient:
                    await _paymentPopups.ShowPaymentsRestrictedPopup(this);
                    break;
                case PaymentFlowStatus.RestrictedByServer:
                    await _paymentPopups.ShowPurchaseFailedPopup(this);
                    break;
                case PaymentFlowStatus.CreateTransactionFailed:
                    await OnCreateTransactionFailed(paymentFlowResult.CreateTransactionResult.Error);
                    break;
                case PaymentFlowStatus.Completed:
                    // Records the purchase and refreshes loyalty status before completing with
                    // ReplayBonus true, then closes the offer popup.
                    _gamerSettings.MadePurchaseInSlot = true;
                    _trsService.UpdateLoyaltyStatus();
                    Complete(new ReplayBonusResult { ReplayBonus = true, Share = false });
                    ClosePopup();
                    break;
                case PaymentFlowStatus.Failed:
                    await OnPurchaseFailed(paymentFlowResult.Payment);
                    break;
            }
        }

        /// <summary>
        /// "MONETIZATION_FEATURE_ALREADY_PURCHASED" shows the already-bought popup and completes.
        /// "MONETIZATION_FEATURE_UNAVAILABLE" shows the generic failure popup and then completes.
        /// Any other error shows that popup and leaves the controller open. Both completing paths
        /// report ReplayBonus false.
        /// </summary>
        private async Task OnCreateTransactionFailed(string error)
        {
            if (error == "MONETIZATION_FEATURE_ALREADY_PURCHASED")
            {
                await ShowYouAlreadyBoughtPopup();
                Complete(new ReplayBonusResult { ReplayBonus = false, Share = false});
            }
            else
            {
                await _paymentPopups.ShowPurchaseFailedPopup(this);
            }

            if (error == "MONETIZATION_FEATURE_UNAVAILABLE")
            {
                Complete(new ReplayBonusResult { ReplayBonus = false, Share = false });
            }
        }

        private async Task OnPurchaseFailed(IPayment payment)
        {
            Log.Warn(LogCategory.Feature | LogCategory.Payments, "Purchase failed");
            var purchase = payment.Purchase;
            // A store purchase that succeeded but was not verified counts as a verify failure. A
            // purchase that failed in the store does not.
            var verifyFailed = purchase != null && purchase.Status == PurchaseStatus.Success && payment.VerifyStatus != VerifyStatus.Success;
            await _paymentPopups.ChooseAndShowPurchaseFailedPopup(this, payment);
            // Only a verify failure completes the controller and closes the popup. Other failures
            // keep the offer open for retry.
            if (verifyFailed)
            {
                // ReplayBonus is left at its default, so this result carries only the
                // verify-failure flag.
                Complete(new ReplayBonusResult { IsVerifyFailed = true, Share = false });
                ClosePopup();
            }
        }

        private async Task ShowYouAlreadyBoughtPopup()
        {
            await this.CreateAndShowPopup<Unit>(_overlayFactory, CreateYouAlreadyBoughtPopup);
        }

        /// <summary>
        /// Copies the field first so the null check and Cancel act on the same instance, even if
        /// OnStart's finally clears the field in between.
        /// </summary>
        private void ClosePopup()
        {
            var closePopupCts = _closePopupCts;
            if (closePopupCts != null)
            {
                closePopupCts.Cancel();
            }
        }

        private BuyReplayBonusPopup CreateBuyReplayBonusPopup()
        {
            return _uiFactory.CreateAndInitialize<BuyReplayBonusPopup>();
        }

        private Popup<Unit> CreateYouAlreadyBoughtPopup()
        {
            // Builds the notice for a bonus already played on another device, with a single OK
            // button.
            return _uiFactory.CreateAndInitialize<PaymentResultPopup>().AsMediumOops(AppResources.Popups_title_SpaceOopsDots,
                AppResources.Popups_line_YouHaveAlreadyPlayedBounusOnAnotherDevice, AppResources.Popups_btnName_Ok, false);
        }
    }
}
