/*
 * Runs a paid lucky-spin mini-game in a popup. The popup either restores an already bought spin
 * from the given Multipliers, or fetches a lucky-spin payment page and offers its first option for
 * purchase. A completed purchase fetches the bonus id and wheel values. A spin click collects the
 * bonus from the server and configures the reels. A collect click optionally shares the win and
 * then finishes the popup. OnStart awaits the popup's Show with a token linked to StopToken and
 * _closePopupCts, so CompleteWith can end that wait by cancelling the token. The result reports
 * the collected amount and points, or zeros on any early exit.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using InAppPurchases;
using Evtero;
using Evtero.Ext;
using Newtonsoft.Json;
using SYDENOR.Common;
using Core;
using SYDENOR.Common.Network;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using SYDENOR.Common.Utils.Ext;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.API.Bonus;
using BRITEVEX.Shared.API.Infra;
using BRITEVEX.Shared.API.Model.LuckySpin;
using BRITEVEX.Shared.Assets;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Gifts.Command;
using BRITEVEX.Shared.Gifts.Model.Sharings;
using BRITEVEX.Shared.Gifts.View;
using BRITEVEX.Shared.LuckySpin.View;
using BRITEVEX.Shared.Payments.Controller;
using BRITEVEX.Shared.Payments.Event;
using BRITEVEX.Shared.Payments.Model;
using BRITEVEX.Shared.Payments.Service;
using BRITEVEX.Shared.Resources;
using PopupTextDescriptor = BRITEVEX.Shared.Common.PopupTextDescriptor;
using ViewContext = SYDENOR.Common.UI.ViewContext;

namespace BRITEVEX.Shared.LuckySpin.Controller
{
    public class BuyLuckySpinController : UIControllerWithResultBase<BuyLuckySpinResult>, ICommandFactoryAware, ICancallable
    {
        private readonly PaymentFlow _paymentFlow;
        private readonly PaymentSystem _paymentSystem;
        private readonly PaymentPopups _paymentPopups;
        private readonly RenvatraAnalytics _analytics;
        private readonly ILuckySpinBonusApi _luckyspinApi;
        private readonly ExecutionStrategies _executionStrategies;
        private readonly ControllerFactory _controllerFactory;
        private readonly GameSession _gameSession;
        private readonly SpinnerOverlayWithTextFactory _spinnerWithTextOverlayFactory;
        private readonly ICommandFactory _commandFactory;

        private BuyLuckySpinPopup _popup;
        /// <summary>
        /// Bonus value from the last successful collect. It is reported when the popup closes
        /// normally and is used when sharing.
        /// </summary>
        private double _amount;
        /// <summary>
        /// Points from the last successful collect. They are reported together with _amount.
        /// </summary>
        private int _purchasedSr;
        /// <summary>
        /// Counts spin-collection errors shown so far. Its value decides whether another failure is
        /// retried or ends the controller.
        /// </summary>
        private int _errorCountOnSpin;
        private double _winMultiplier;
        /// <summary>
        /// Set only while OnStart awaits the popup and nulled afterwards. Cancelling it makes that
        /// awaited Show end.
        /// </summary>
        private CancellationTokenSource _closePopupCts;

        public double Cost;
        public bool IsRestore;
        public long BonusId;
        public double[] Multipliers;
        public string OriginalTransactionId;
        public Analytics.EventStreaming.Events.ApplicationState UserLocation;
        public string PersonalOfferId;

        public BuyLuckySpinController(PaymentFlow paymentFlow, PaymentSystem paymentSystem, PaymentPopups paymentPopups,
            UIFactory uiFactory, IOverlayFactory overlayFactory, RenvatraAnalytics analytics, ILuckySpinBonusApi luckyspinApi,
            ExecutionStrategies executionStrategies, ControllerFactory controllerFactory, GameSession gameSession,
            SpinnerOverlayWithTextFactory spinnerWithTextOverlayFactory, ICommandFactory commandFactory) : base(uiFactory, overlayFactory)
        {
            _paymentFlow = paymentFlow;
            _paymentSystem = paymentSystem;
            _paymentPopups = paymentPopups;
            _analytics = analytics;
            _luckyspinApi = luckyspinApi;
            _executionStrategies = executionStrategies;
            _controllerFactory = controllerFactory;
            _gameSession = gameSession;
            _spinnerWithTextOverlayFactory = spinnerWithTextOverlayFactory;
            _commandFactory = commandFactory;
        }

        public override bool HasFastInitialization
        {
            get { return true; }
        }

        public ICommandFactory CommandFactory
        {
            get { return _commandFactory; }
        }

        protected override void OnInitialize()
        {
        }

        protected override async void OnStart()
        {
            // If the popup cannot be created, the controller completes at once with an empty
            // result.
            var operation = await this.CreateRemote(() => _uiFactory.CreateAndInitialize<BuyLuckySpinPopup>());
            if (operation.IsCompleted)
                _popup = operation.Result;
            else
            {
                Complete(BuyLuckySpinResult.Empty);
                return;
            }

            var coins = 0d;
            // In restore mode, Multipliers must hold at least one element. Its last value is shown
            // as the coin amount, and cancelling is disabled because the purchase already exists.
            if (IsRestore)
            {
                _popup.CanCancel = false;
                coins = Multipliers[Multipliers.Length - 1];
                StartSpinning(true);
            }
            else
            {
                PaymentPage<string> paymentPage;
                // The overlay covers only the payment-page request and is removed before any popup
                // is shown.
                using (var overlay = _overlayFactory.Show(ViewContext))
                {
                    paymentPage =
                        await
                            _paymentSystem.GetPaymentPage<string>(PaymentPageType.LuckySpin, new KeyValuePair<string, string>[0], ViewContext, StopToken);
                }
                // A missing page or an empty option list logs a failed impression, shows the
                // purchase-failed popup and completes with zero coins.
                if (paymentPage == null || paymentPage.options == null || paymentPage.options.Count == 0)
                {
                    _analytics.LogEvent(() => new MgapImpressionFailEvent(OriginalTransactionId, Cost));
                    await _paymentPopups.ShowPurchaseFailedPopup(this);
                    CompleteWith();
                    return;
                }
                _analytics.LogEvent(() => new MgapImpressionSuccessEvent(OriginalTransactionId, Cost, PersonalOfferId));
                _analytics.TrackUI("/mgap/before-purchase/");
                // Only the first option is offered. Its quantity becomes the coin figure shown in
                // the popup.
                var option = paymentPage.options[0];
                _popup.BuyLuckySpinClicked += () => BuyLuckySpin(paymentPage, option);
                coins = option.quantity;
            }

            // The counter is reset before the spin handler is attached, so every run starts with
            // the full number of tolerated errors.
            _errorCountOnSpin = 0;
            _popup.SpinClicked += PopupOnSpinClicked;
            _popup.CollectClicked += PopupOnCollectClicked;
            _popup.SetValues(Cost, coins, _gameSession.LoginMode == LoginMode.Standalone);

            try
            {
                // The linked source cancels the Show either when the controller stops or when
                // ClosePopup cancels _closePopupCts.
                _closePopupCts = new CancellationTokenSource();
                var popupCts = CancellationTokenSource.CreateLinkedTokenSource(StopToken, _closePopupCts.Token);
                var operationPopup = await ViewContext.Show(_popup, popupCts.Token, new ViewContext.EmptyShowingBehaviour());
                // A normal completion of the Show reports the stored amount and points. Any other
                // ending is logged as a user close and completes with zeros.
                if (operationPopup.IsCompleted)
                    CompleteWith(_amount, _purchasedSr);
                else
                {
                    CloseLuckySpin();
                    CompleteWith();
                }
            }
            finally
            {
                // Clearing the field makes later ClosePopup calls do nothing once the popup is no
                // longer being awaited.
                _closePopupCts = null;
            }
        }

        protected override void OnStop()
        {
            // The popup may still be null if creation failed, hence the null-tolerant dispose.
            _popup.DisposeIfNotNull();
        }

        protected override void OnDispose()
        {
        }

        /// <summary>
        /// Runs when the buy button is clicked. It logs the click with the page background URL, or
        /// an empty string when there is none.
        /// </summary>
        private async void BuyLuckySpin(PaymentPage<string> paymentPage, Option<string> option)
        {
            _analytics.LogEvent(() => new MonetizationDialogUserActionCompletedEvent(
                paymentPage.localizedImagesUrls?.backgroundUrl ?? string.Empty, option.skuData.id.ToString(), option.cost));
            _analytics.TrackUI("/mgap/buy-button-click/");

            PaymentFlowResult result;
            // The spinner with purchase text stays up for the whole payment flow. The transaction
            // is created lazily by the flow through the passed delegate.
            using (_spinnerWithTextOverlayFactory.WithText(AppResources.LuckySpin_YourPurchaseIs).Show(ViewContext))
            {
                result = await _paymentFlow.Buy(PaymentType.LuckySpin, option.mobileProductName, option.cost,
                    () => _paymentSystem.CreateTransaction(PaymentType.LuckySpin, option.mobileProductName, option.cost,
                        paymentPage.pageId, option.optionId, TransactionSourceType.MiniGameAfterPersonalOffer));
            }
            // Restriction and transaction-creation failures only show a popup and leave the
            // controller running, so the user may try again.
            switch (result.Status)
            {
                case PaymentFlowStatus.RestrictedByClient:
                    await _paymentPopups.ShowPaymentsRestrictedPopup(this);
                    break;
                case PaymentFlowStatus.RestrictedByServer:
                    await _paymentPopups.ShowPurchaseFailedPopup(this);
                    break;
                case PaymentFlowStatus.CreateTransactionFailed:
                    await _paymentPopups.ShowPurchaseFailedPopup(this);
                    break;
                case PaymentFlowStatus.Completed:
                    await OnPurchaseCompleted(result.Payment.TransactionId);
                    break;
                case PaymentFlowStatus.Failed:
                    await OnPurchaseFailed(result.Payment);
                    break;
            }
        }

        /// <summary>
        /// After payment, cancelling is disabled and the bonus values are fetched for the new
        /// transaction id.
        /// </summary>
        private async Task OnPurchaseCompleted(string transactionId)
        {
            _analytics.TrackUI("/mgap/after-purchase/");
            _analytics.LogEvent(() => new MgapUserActionEvent(OriginalTransactionId , MgapUserActionEvent.UserActions.Allow));

            _popup.CanCancel = false;
            GetBonusValuesResponse values = null;
            using (_overlayFactory.Show(ViewContext))
            {
                // Bad-response, no-response and general app errors each show a message saying the
                // purchase was added. A null result after that ends the controller with zeros.
                values = await Exec.AsyncBlock(() => _luckyspinApi.GetValues(transactionId))
                    .With(func => _executionStrategies.ExecuteOnException<BadResponseException, GetBonusValuesResponse>(func, ShowErrorPopupOnGetValues))
                    .With(func => _executionStrategies.ExecuteOnException<NoResponseException, GetBonusValuesResponse>(func, ShowErrorPopupOnGetValues))
                    .With(func => _executionStrategies.ExecuteOnException<AppException, GetBonusValuesResponse>(func, ShowErrorPopupOnGetValues))
                    .Build()
                    .ConfigureAwait(true);
            }
            if (values == null)
            {
                CompleteWith();
                return;
            }
            // The bonus id is used later by PopupOnSpinClicked to collect. The multipliers drive
            // the wheel setup.
            BonusId = values.bonusId;
            Multipliers = values.bonusValues;
            StartSpinning();
        }

        private void StartSpinning(bool isRestore = false)
        {
            _popup.SetupSpin(Multipliers, isRestore);
        }

        /// <summary>
        /// Handles a failed payment flow by showing the matching failure popup.
        /// </summary>
        private async Task OnPurchaseFailed(IPayment payment)
        {
            // The controller is completed only when the store purchase finished and the receipt
            // was not marked invalid. Otherwise the popup stays open.
            var purchaseCompleted = payment.Purchase != null && payment.Purchase.Status == PurchaseStatus.Completed &&
                                    payment.VerifyStatus != VerifyStatus.InvalidReceipt;
            await _paymentPopups.ChooseAndShowPurchaseFailedPopup(this, payment);
            if (purchaseCompleted)
                CompleteWith();
        }

        /// <summary>
        /// Collects the bonus on a spin click.
        /// </summary>
        private async void PopupOnSpinClicked()
        {
            // An already-collected error code shows its popup and completes with zeros. The
            // bad-response, no-response and app-error handlers apply only while fewer than two
            // spin errors have been counted.
            var result = await Exec.AsyncBlock(() => _luckyspinApi.CollectBonus(BonusId))
                .With(func => _executionStrategies.ExecuteOnException<ApiResponseException, CollectBonusResponse>(func, async () =>
                {
                    await ShowAlreadyCollectedPopup();
                    CompleteWith();
                }, ex => ServerErrorRegistry.IsLuckySpinAlreadyCollectedError(ex.ErrorCode)))
                .With(func => _executionStrategies.ExecuteOnException<BadResponseException, CollectBonusResponse>(func, ShowErrorPopupOnSpin, exception => _errorCountOnSpin < 2))
                .With(func => _executionStrategies.ExecuteOnException<NoResponseException, CollectBonusResponse>(func, ShowErrorPopupOnSpin, exception => _errorCountOnSpin < 2))
                .With(func => _executionStrategies.ExecuteOnException<AppException, CollectBonusResponse>(func, ShowErrorPopupOnSpin, exception => _errorCountOnSpin < 2))
                .With(func => _executionStrategies.RetryIfNoInternetWithPopup(func, ViewContext, null, StopToken))
                .With(func => _executionStrategies.ExecuteOnRecoverableException(func, ShowErrorPopup))
                .Build()
                .ConfigureAwait(true);
            // Trace, assuming each handled failure yields a null result. The first failure raises
            // the count to 1 and returns so the user can spin again. The second raises it to 2,
            // and this branch bumps it to 3. From then on the count-gated handlers no longer
            // match, and a null result completes with zero coins.
            if (result == null && _errorCountOnSpin <= 2)
            {
                if (_errorCountOnSpin == 2)
                    _errorCountOnSpin++;
                return;
            }
            if (result == null)
            {
                CompleteWith();
                return;
            }

            _analytics.TrackUI("/mgap/result-screen/");
            _analytics.LogEvent(() => new MgapGameUserActionEvent(OriginalTransactionId, result.bonusInfo.mgapId, result.bonusInfo.winMultiplier,
                result.bonusInfo.origTransactionAmount, result.bonusValue, Cost)
            );
            // These are kept for the final result and for sharing before the reels are configured
            // with the server outcome.
            _amount = result.bonusValue;
            _winMultiplier = result.bonusInfo.winMultiplier;
            _purchasedSr = result.bonusInfo.srPoints;
            _popup.ConfigureSpin(result.bonusInfo.origTransactionAmount, result.bonusValue, result.bonusInfo.winMultiplier, result.bonusInfo.reelsConfiguration);
        }

        /// <summary>
        /// Handles the collect button, optionally sharing the win first.
        /// </summary>
        private async void PopupOnCollectClicked(bool share)
        {
            // Sharing happens only when the share flag is set and the session is in social-network
            // login mode. It switches to the popup's game context and then runs the share command
            // under an overlay.
            if (share && _gameSession.LoginMode == LoginMode.SocialNetwork)
            {
                await SwitchContext.To(_popup.Game);
                using (_overlayFactory.Show(ViewContext))
                {
                    var sharing = new LuckySpinSharing(_winMultiplier, _amount);
                    await _commandFactory.Get<ShareGiftCommand>().Execute(this, sharing, _overlayFactory);
                }
            }
            // The popup is finished whether or not sharing ran.
            await _popup.Finish();
        }

        /// <summary>
        /// Cancels the awaited popup first and then completes the controller. Both values default
        /// to zero for every failure or close path.
        /// </summary>
        private void CompleteWith(double coins = 0, int points = 0)
        {
            ClosePopup();
            Complete(new BuyLuckySpinResult
            {
                Amount = coins,
                SrPoints = points
            });
        }

        private Task ShowErrorPopupOnSpin()
        {
            // Incremented before the error is shown, so the count already includes the current
            // failure when PopupOnSpinClicked checks it.
            _errorCountOnSpin++;
            return _popup.ShowInfoError();
        }

        private Task ShowErrorPopup()
        {
            return this.CreateAndShowPopup(() => _uiFactory.CreateAndInitialize<GenericErrorPopup>());
        }

        private Task ShowErrorPopupOnGetValues()
        {
            return this.CreateAndShowPopup(() => _uiFactory.CreateAndInitialize<GenericErrorPopup>().WithText(new PopupTextDescriptor(
                AppResources.Popups_title_OopsEMark_upper,
                AppResources.LuckySpin_Message_PurcheseWasAdded,
                AppResources.Popups_btnName_Ok)));
        }

        private Task ShowAlreadyCollectedPopup()
        {
            return this.CreateAndShowPopup(() => _uiFactory.CreateAndInitialize<AlreadyCollectedPopup>().AsLuckySpin());
        }

        /// <summary>
        /// The field is read once into a local, so a concurrent reset to null in OnStart's finally
        /// block cannot cause a null dereference.
        /// </summary>
        private void ClosePopup()
        {
            var popupCts = _closePopupCts;
            if (popupCts != null)
                popupCts.Cancel();
        }

        /// <summary>
        /// Logs the close button click as a user action and completes with zero coins and points.
        /// </summary>
        private void CloseLuckySpin()
        {
            _analytics.TrackUI("/mgap/close-button-click/");
            _analytics.LogEvent(() => new MgapUserActionEvent(OriginalTransactionId, MgapUserActionEvent.UserActions.Close));
            CompleteWith();
        }

        /// <summary>
        /// External cancellation follows the same path as the user closing the popup.
        /// </summary>
        public void Cancel()
        {
            CloseLuckySpin();
        }
    }
}
