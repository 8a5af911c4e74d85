/*
 * Handles a finished coin purchase. It first logs an analytics event and publishes the result on
 * the event bus. It then takes the controller's view context lock, checks for an active DrinkOnUs
 * bonus on the bought payment option, and refreshes the stamp card indication. It shows the
 * DrinkOnUs success popup followed by the DrinkOnUs screen, the plain success popup, or nothing,
 * and afterwards runs the notification permission trigger and a promo code refresh. Each UI step
 * runs only while the controller's stop token is uncancelled, because the controller may stop
 * during any awaited step.
 */
using System.Threading.Tasks;
using SYDENOR.Common;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.EventStreaming.Events;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Contracts.GameState;
using BRITEVEX.Contracts.Notifications;
using BRITEVEX.Payments.API.Contracts.View;
using BRITEVEX.Payments.API.Model.Result;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.DrinksOnUs;
using BRITEVEX.Shared.Payments.Service;
using BRITEVEX.StampCards.Api;
using GameFeature = BRITEVEX.Shared.API.Model.Lobby.GameFeature;
using ApplicationState = SYDENOR.Common.GameState.ApplicationState;
using BuyResultBase = BRITEVEX.Payments.API.Model.Result.BuyResultBase;


namespace BRITEVEX.Shared.Payments.Command
{
    public class BuyCoinsResultCommand
    {
        private readonly ICommandFactory _commandFactory;
        private readonly IPaymentPopups _paymentPopups;
        private readonly IAllowNotificationsTrigger _allowNotificationsTrigger;
        private readonly GameSession _gameSession;
        private readonly RenvatraAnalytics _renvatraAnalytics;
        private readonly IAfterPurchaseBonusIndicatorsService _bonusIndicatorsService;
        private readonly IStampCardsIndicationService _stampCardsIndicationService;
        private readonly global::EventBus.IEventBusPublisher _eventBusPublisher;

        public BuyCoinsResultCommand(ICommandFactory commandFactory, IPaymentPopups paymentPopups,
            IAllowNotificationsTrigger allowNotificationsTrigger, GameSession gameSession,
            RenvatraAnalytics renvatraAnalytics, IAfterPurchaseBonusIndicatorsService bonusIndicatorsService,
            IStampCardsIndicationService stampCardsIndicationService, global::EventBus.IEventBusPublisher eventBusPublisher)
        {
            _allowNotificationsTrigger = allowNotificationsTrigger;
            _gameSession = gameSession;
            _commandFactory = commandFactory;
            _paymentPopups = paymentPopups;
            _renvatraAnalytics = renvatraAnalytics;
            _bonusIndicatorsService = bonusIndicatorsService;
            _stampCardsIndicationService = stampCardsIndicationService;
            _eventBusPublisher = eventBusPublisher;
        }

        /// <summary>
        /// Returns true on every path, including when the controller stops part way and later UI
        /// steps are skipped.
        /// </summary>
        public async Task<bool> Execute(ControllerBase controller, ApplicationState location,
            BuyCoinsResult buyCoinsResult)
        {
            // Analytics and the event bus publish happen before the lock is awaited, so they are
            // recorded even if the controller has already stopped.
            _renvatraAnalytics.LogEvent(ES.MgapPurchasedCoinsEvent(buyCoinsResult.TransactionId));
            _eventBusPublisher.Publish("Payments", "SuccessfulCoinsPurchase", buyCoinsResult);

            // Holding the lock across all popups keeps this sequence together; it is released only
            // when the using block ends, after the promo code refresh step.
            using (var lockedContext = await controller.ViewContext.Lock())
            {
                var hasDrinkOnUsBonus = await _bonusIndicatorsService.HasActiveBonusByOption(
                    AfterPurchaseBonusType.DrinkOnUs,
                    buyCoinsResult.PaymentOptionId);
                // This is evaluated before a popup is chosen, so either popup variant receives the
                // same stamp card flag.
                var purchaseWithStampCard = await StampCardIndicationCheck();

                // DrinkOnUs takes priority. Without it, the plain popup appears only when
                // mgapAvailable is false, so with mgapAvailable true and no DrinkOnUs bonus no
                // success popup is shown.
                if (hasDrinkOnUsBonus)
                    await ShowSuccessPopupWithDrinkOnUs(controller, lockedContext, buyCoinsResult,
                        purchaseWithStampCard);
                else if (!buyCoinsResult.AdditionalInfo.mgapAvailable)
                    await ShowSuccessPopup(controller, buyCoinsResult, lockedContext, purchaseWithStampCard);

                // Rechecked after the awaited popup, because the controller may have been stopped
                // while the popup was open.
                if (IsControllerAlive(controller))
                {
                    await _allowNotificationsTrigger.CheckTrigger(controller,
                        AllowNotificationsSource.PaymentsPurchased, lockedContext);
                }

                if (IsControllerAlive(controller))
                {
                    _commandFactory.Get<PromoCode.PromoCodeRefreshAfterPurchaseCommand>()
                        .Execute(PromoCode.RewardType.Coins);
                }
            }

            return true;
        }

        /// <summary>
        /// Refreshes the stamp card expiration only when either stamp feature is enabled, then
        /// returns IsIndicationEnabled in every case. With both features off, the flag comes from
        /// the service's existing state.
        /// </summary>
        private async Task<bool> StampCardIndicationCheck()
        {
            if (_gameSession.IsFeatureEnabled(GameFeature.StampStamping) || _gameSession.IsFeatureEnabled(GameFeature.StampRewardRound))
            {
                await _stampCardsIndicationService.UpdateExpirationTime();
            }
            return _stampCardsIndicationService.IsIndicationEnabled;
        }

        /// <summary>
        /// Shows the DrinkOnUs success popup, then opens the DrinkOnUs screen. Each step is skipped
        /// if the controller has stopped, and the second check catches a stop that happens while
        /// the popup is open.
        /// </summary>
        private async Task ShowSuccessPopupWithDrinkOnUs(ControllerBase controller, IViewContext lockedContext,
            BuyCoinsResult buyCoinsResult, bool purchaseWithStampCard)
        {
            if (IsControllerAlive(controller))
            {
                await
                    _paymentPopups.ShowSuccessPopupWithDrinkOnUs(controller, buyCoinsResult.PurchasedAmount,
                        buyCoinsResult.Cost, buyCoinsResult.SrPoints, buyCoinsResult.ClubPoints,
                        lockedContext, purchaseWithStampCard);
            }

            if (IsControllerAlive(controller))
            {
                await _commandFactory.Get<OpenDrinksOnUsCommand>().Execute(controller, lockedContext);
            }
        }

        private async Task ShowSuccessPopup(ControllerBase controller, BuyCoinsResult buyCoinsResult,
            IViewContext lockedContext, bool purchaseWithStampCard)
        {
            // A nonzero CardTypeId marks a purchase from a promo holder, e.g. CardTypeId 0 gives
            // false and 3 gives true.
            var fromPromoHolder = buyCoinsResult.CardTypeId != 0;

            if (IsControllerAlive(controller))
            {
                await _paymentPopups.ShowSuccessPopup(controller, buyCoinsResult.PurchasedAmount,
                    buyCoinsResult.Cost, buyCoinsResult.SrPoints, buyCoinsResult.ClubPoints,
                    buyCoinsResult.HintsOffer, lockedContext, fromPromoHolder, purchaseWithStampCard, buyCoinsResult.ExtraPicks);
            }
        }

        /// <summary>
        /// A controller counts as alive until its StopToken is cancelled.
        /// </summary>
        private bool IsControllerAlive(ControllerBase controller)
        {
            return !controller.StopToken.IsCancellationRequested;
        }
    }
}
