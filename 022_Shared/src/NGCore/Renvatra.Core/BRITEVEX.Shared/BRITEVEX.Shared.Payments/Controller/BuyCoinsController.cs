/*
 * Runs the coins tab of a payment page popup, from loading its offers to reporting a purchase
 * result. Load fetches the coins payment page, requires exactly six options, and sets the tab's
 * background and loyalty bonus multiplier. OnStart attaches the click handlers and may show a
 * boosters tutorial step, and OnStop detaches them. A buy click logs analytics and runs
 * PaymentFlow.Buy with a callback that creates the server transaction, then reacts to the returned
 * status. Completion and some failures raise a bubbling BuyItemsEvent carrying a BuyCoinsResult.
 * The handlers read PaymentPage, which only a successful Load sets.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using InAppPurchases;
using SYDENOR.Common.Controllers.Infra;
using Core.Controllers.Infra.Events;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Analytics.EventStreaming;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.Boosters;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Logging;
using BRITEVEX.Shared.Loyalty;
using BRITEVEX.Shared.Payments.Controller.Events;
using BRITEVEX.Shared.Payments.Model;
using BRITEVEX.Shared.Payments.Results;
using BRITEVEX.Shared.Payments.Service;
using BRITEVEX.Shared.Payments.View;
using BRITEVEX.Shared.TotalRewardsSocial.Service;
using BRITEVEX.Shared.Benefits;

namespace BRITEVEX.Shared.Payments.Controller
{
    public class BuyCoinsController : BuyItemsControllerBase<string>, ILoadable
    {
        private readonly IBoostersTutorialService _boostersTutorialService;

        public BuyCoinsController(
            Parameters parameters,
            PaymentFlow paymentFlow, 
            PaymentSystem paymentSystem, 
            PaymentPopups paymentPopups, 
            GameSession gameSession, 
            LoyaltyService loyaltyService, 
            IOverlayFactory overlayFactory, 
            RenvatraAnalytics analytics,
            TrsService trsService,
            BenefitsUICustomizer benefitsUiCustomizer,
            IBoostersTutorialService boostersTutorialService) 
            : base(parameters, overlayFactory, paymentSystem, analytics, paymentPopups, gameSession, loyaltyService, trsService, paymentFlow,benefitsUiCustomizer)
        {
            _boostersTutorialService = boostersTutorialService;
        }

        public async Task<bool> Load(ControllerBase controller)
        {
            // An empty key/value array is passed as the page parameters, and the controller's stop
            // token allows the request to be cancelled.
            PaymentPage = await PaymentSystem.GetPaymentPage<string>(PaymentPageType.Coins, new KeyValuePair<string, string>[0], ViewContext, controller.StopToken);
            
            // The tab needs exactly six options. A missing page, missing options or any other
            // count logs a warning and reports a failure event (page id 0 when no page came back).
            // It then shows the failed popup and returns false.
            if (PaymentPage == null || PaymentPage.options == null || PaymentPage.options.Count != 6)
            {
                Log.Warn(LogCategory.Feature | LogCategory.Payments, "Unable to display payment page");
                Analytics.LogEvent(() => new PaymentPageImpressionFailEvent(string.Empty, string.Empty, PaymentPage != null ? PaymentPage.pageId : 0));
                await PaymentPopups.ShowPurchaseFailedPopup(controller);
                return false;
            }
            // Stays null when the page has no localized images, and is passed on as null.
            string imageUrl =  PaymentPage.localizedImagesUrls != null ? PaymentPage.localizedImagesUrls.backgroundUrl : null;
            
            
            await Popup.SetCustomBackgroundToCoinsTab(imageUrl);
            var bonusCoinsMultiplier = LoyaltyService.GetBenefitRealValue(LoyaltyBenefit.CoinPackages);
            
            // Floors the loyalty multiplier at 1, so 0 or 0.5 becomes 1 while 1.5 is passed
            // unchanged.
            if (bonusCoinsMultiplier < 1)
            {
                bonusCoinsMultiplier = 1;
            }
           
            Popup.InitializeCoinsTab(PaymentPage.options, bonusCoinsMultiplier);
            Analytics.TrackUI("/payment-popup/coins/");
            return true;
        }

        protected override void OnInitialize()
        {
        }

        /// <summary>
        /// Being async void, this is not awaited by the base class. The handlers are attached
        /// before the tutorial await, so clicks work while the tutorial step is shown.
        /// </summary>
        protected override async void OnStart()
        {
            // The rewards section is enabled only when TRS is on and neither loyalty nor TRS is in
            // maintenance; OnGetMoreBtnClicked uses the same condition.
            Popup.InitializeCoinsTabTrs(GameSession.UserInfo.level, LoyaltyService.SocialStatus, TrsService.Enabled && !LoyaltyService.IsMaintenance && !TrsService.IsMaintenance);
            Popup.BuyCoinsClicked += OnBuyCoinsClicked;
            Popup.GetMoreBtnClicked += OnGetMoreBtnClicked;

            if (_boostersTutorialService.CanShowSecondStep)
            {
                var secondStep = await _boostersTutorialService.GetSecondStep(Popup);
                await secondStep.Show;
            }
        }

        private void OnGetMoreBtnClicked()
        {
            Analytics.TrackUI("/payment-popup/coins/get-more-clicked/");
            BenefitsUiCustomizer.ApplyBenefits(Popup);
            Popup.ShowBenefitTooltip(PaymentPageTabs.Coins, TrsService.Enabled && !LoyaltyService.IsMaintenance && !TrsService.IsMaintenance);
        }

        /// <summary>
        /// Logs the user action, then starts the purchase without waiting, since BuyCoins is async
        /// void.
        /// </summary>
        private void OnBuyCoinsClicked(Option<string> option)
        {
            Analytics.LogEvent(() =>
                new PaymentPageUserActionCompletedEvent(
                    PaymentPage.GetBackgroundUrl(),
                    PaymentPage.GetBuyButtonUrl(),
                    option.cost,
                    option.skuData.id, 
                    option.optionId,
                    option.quantity));
            BuyCoins(option);
        }

        /// <summary>
        /// Detaching mirrors OnStart, so a later start does not attach each handler twice.
        /// </summary>
        protected override void OnStop()
        {
            Popup.BuyCoinsClicked -= OnBuyCoinsClicked;
            Popup.GetMoreBtnClicked -= OnGetMoreBtnClicked;
        }

        protected override void OnDispose()
        {
        }

        private async void BuyCoins(Option<string> option)
        {
            // Unlike Load, this falls back to an empty string when the images or the background
            // URL are missing.
            var imageUrl = "";
            if (PaymentPage.localizedImagesUrls != null)
            {
                imageUrl = PaymentPage.localizedImagesUrls.backgroundUrl ?? "";
            }
            
            Analytics.LogEvent(() =>
                new MonetizationDialogUserActionCompletedEvent(imageUrl, option.skuData.id.ToString(), option.cost));
            
            Analytics.TrackUI("/payment-popup/coins/buy-button-click/");
            PaymentFlowResult result;
            // The overlay stays up for the whole payment flow and is disposed before any result
            // popup is shown.
            using (var controller = OverlayFactory.Show(ViewContext))
            {
                // PaymentFlow receives the transaction creation as a callback, so it decides
                // whether and when the server transaction is created.
                result = await PaymentFlow.Buy(PaymentType.Coins, option.mobileProductName, option.cost,
                async () => await PaymentSystem.CreateTransaction(
                                   PaymentType.Coins,
                                   option.mobileProductName,
                                   option.cost,
                                   PaymentPage.pageId,
                                   option.optionId,
                                   TransactionSourceType));
            }
            Log.Info(LogCategory.Feature | LogCategory.Payments, string.Format("PaymentFlow result status {0} after buying coins", result.Status));
            // Statuses not listed here do nothing, so no popup is shown and no event is raised.
            switch (result.Status)
            {
                case PaymentFlowStatus.RestrictedByClient:
                    await PaymentPopups.ShowPaymentsRestrictedPopup(this);
                    break;
                case PaymentFlowStatus.RestrictedByServer:
                    await PaymentPopups.ShowPurchaseFailedPopup(this);
                    break;
                case PaymentFlowStatus.CreateTransactionFailed:
                    await PaymentPopups.ShowPurchaseFailedPopup(this);
                    break;
                case PaymentFlowStatus.Completed:
                    OnPurchaseCompleted(option, result.Payment.TransactionId);
                    break;
                case PaymentFlowStatus.Failed:
                    await OnPurchaseFailed(result.Payment);
                    break;
            }
        }

        private void OnPurchaseCompleted(Option<string> option, string transactionId)
        {
            Log.Info(LogCategory.Feature | LogCategory.Payments, $"Purchase completed");
            TrsService.UpdateLoyaltyStatus();
            CompleteWith(option, transactionId);
        }

        private async Task OnPurchaseFailed(IPayment payment)
        {
            Log.Warn(LogCategory.Feature | LogCategory.Payments, $"Purchase failed");
            // The popup is closed only when the store purchase reports Completed and verification
            // did not explicitly fail. In that case, after the failure popup, an empty result is
            // dispatched as well.
            var closePopup = payment.Purchase != null && payment.Purchase.Status == PurchaseStatus.Completed && payment.VerifyStatus != VerifyStatus.Failed;

            if (closePopup)
            {
                ClosePopup();
            }

            await PaymentPopups.ChooseAndShowPurchaseFailedPopup(this, payment);
            
            if (closePopup)
            {
                CompleteWith();
            }
        }

        /// <summary>
        /// With a null option, an empty BuyCoinsResult is dispatched. With an option, the result is
        /// marked successful and filled from that option's cost, quantity and points, plus the
        /// transaction id.
        /// </summary>
        private void CompleteWith(Option<string> option = null, string transactionId = "")
        {
            var result = new BuyCoinsResult();
            if (option != null)
            {
                result.IsSuccess = true;
                result.Cost = option.cost;
                result.PurchasedAmount = option.quantity;
                result.SrPoints = option.srPoints;
                result.TransactionId = transactionId;
            }

            // The event bubbles up to the enclosing controllers, which receive the result.
            DispatchBubblingEvent(new BuyItemsEvent { Result = result });
        }

        /// <summary>
        /// Lets callers create the controller by supplying only the per-popup Parameters.
        /// </summary>
        public delegate BuyCoinsController Factory(Parameters parameters);
    }
}
