/*
 * Shows a personal-offer purchase popup and drives it until the controller completes. WithData has
 * to supply the offer parameters before start. OnInitialize hooks a per-frame pulse that ticks the
 * offer countdown. OnStart then loads the background stream and popup assets behind an overlay,
 * fills the popup and starts the countdown before showing it. The controller finishes through one
 * of three paths: the popup being dismissed, the buy handler after payment, or the timer expiring.
 * The shared _isBuying flag stops the timer path from closing the popup while a purchase is in
 * progress.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Core;
using SYDENOR.Common.UI;
using EventBus;
using EventBus.Extensions;
using Evtero;
using Evtero.Components;
using Evtero.Scene.V3;
using Evtero.Threading;
using Evtero.Content;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Utils;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.DynamicAssets.API;
using BRITEVEX.ExtraBenefitsBox.Api.Events;
using BRITEVEX.Payments.API.Model;
using BRITEVEX.PersonalOffers.API.Commands;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using BRITEVEX.Shared.PersonalOffers.Analytics;
using BRITEVEX.Shared.PersonalOffers.Controller.Parameters;
using BRITEVEX.Shared.PersonalOffers.View;
using XLog;

namespace BRITEVEX.Shared.PersonalOffers.Controller
{
    public class PersonalOfferPopupController : ControllerWithResultBase
    {
        /// <summary>
        /// Tag requested from the remote assets handler in CreatePopup before the popup view is
        /// created.
        /// </summary>
        private const string PersonalOffersAssetsTag = "personal_offers";
        /// <summary>
        /// Combined with the offer's AssetId to fetch the popup background from the dynamic asset
        /// service.
        /// </summary>
        private const string BackgroundAssetKey = "background";

        private static readonly Logger Log = LogManager.Default.GetLogger("PersonalOfferPopupController", null);

        private readonly Game _game;
        private readonly IFramePulse _framePulse;

        private readonly IUIFactory _uiFactory;
        private readonly IOverlayFactoryWithText _overlayFactory;
        private readonly IEventBusService _eventBusPublisher;
        private readonly IDynamicAssetsService _assetService;
        private readonly PersonalOffersAnalytics _personalOffersAnalytics;
        private readonly IRemoteAssetsHandler _assetsHandler;
        private readonly ICommandFactory _commandFactory;

        /// <summary>
        /// Set only by WithData; OnStart, the buy handler and the countdown delegate read it
        /// without a null check, so WithData must run before the controller starts.
        /// </summary>
        private BuyPersonalOfferParameters _personalOfferParameters;

        /// <summary>
        /// Stays null until OnStart builds it, so PulseChanging does nothing on frames that arrive
        /// before then.
        /// </summary>
        private Countdown _offerCountdown;

        private PersonalOfferPopup _personalOfferPopup;

        /// <summary>
        /// Set on the first buy click and never cleared, so later clicks and the timer-expiry path
        /// are both ignored from then on.
        /// </summary>
        private bool _isBuying;

        public PersonalOfferPopupController(Game game,
                                            IUIFactory uiFactory,
                                            IOverlayFactoryWithText overlayFactory,
                                            IEventBusService eventBusPublisher,
                                            IDynamicAssetsService assetService,
                                            PersonalOffersAnalytics personalOffersAnalytics,
                                            IRemoteAssetsHandler assetsHandler,
                                            ICommandFactory commandFactory)
        {
            _game = game;
            _framePulse = game.FramePulse;
            _uiFactory = uiFactory;
            _overlayFactory = overlayFactory;
            _eventBusPublisher = eventBusPublisher;
            _assetService = assetService;
            _personalOffersAnalytics = personalOffersAnalytics;
            _assetsHandler = assetsHandler;
            _commandFactory = commandFactory;
        }

        public void WithData(BuyPersonalOfferParameters buyPersonalOfferParameters)
        {
            _personalOfferParameters = buyPersonalOfferParameters;
        }

        protected override void OnInitialize()
        {
            // Every frame pulse updates the countdown; the subscription is removed in OnDispose.
            _framePulse.FramePulsate += PulseChanging;
        }

        protected override async void OnStart()
        {
            _personalOffersAnalytics.LogUserBuyAction(_personalOfferParameters.BuyActionSource);

            using (_overlayFactory.Show(ViewContext))
            {
                var backgroundStream = await GetBackground();

                // The controller may have stopped during the await, so each early exit completes
                // with Unit.Nothing instead of building the view.
                if (!IsControllerAlive)
                {
                    Complete(Unit.Nothing);
                    return;
                }

                if (backgroundStream == null)
                {
                    Log.Warn("Background is null!");
                    Complete(Unit.Nothing);
                    return;
                }

                _personalOfferPopup = await CreatePopup();

                // CreatePopup already completes the controller when assets fail and returns null;
                // this branch logs and completes as well.
                if (!IsControllerAlive || _personalOfferPopup == null)
                {
                    Log.Error(LogCategory.Feature, "Personal Offers popup creation failed!");
                    Complete(Unit.Nothing);
                    return;
                }

                _personalOfferPopup.SetData(_personalOfferParameters.PersonalOffer);
                _personalOfferPopup.SetCustomBackground(backgroundStream);
                CustomizeBenefitBox();

                // The delegate recomputes the remaining time from EndTime on each call, e.g.
                // EndTime 12:05:00 UTC and a clock of 12:00:30 gives 00:04:30 passed to
                // OnTimerUpdated.
                _offerCountdown = new Countdown(
                    () => _personalOfferParameters.EndTime - DateTime.UtcNow,
                    OnTimerUpdated,
                    OnTimerEnded);
                // An immediate update fills the timer text before the first frame pulse arrives.
                _offerCountdown.Update();
            }

            _personalOffersAnalytics.LogImpressionSuccess(_personalOfferParameters.PersonalOffer);

            // The handler is attached only once the popup is populated, and the finally block
            // detaches it however the show ends.
            _personalOfferPopup.BuyPersonalOfferClicked += OnBuyPersonalOfferClicked;

            try
            {
                var popupResult = await ShowPopup(_personalOfferPopup);
                // A completed show result is recorded as the user cancelling the offer.
                if (popupResult.IsCompleted)
                {
                    _personalOffersAnalytics.LogImpressionUserCanceledAction(_personalOfferParameters.PersonalOffer);
                }
            }
            finally
            {
                _personalOfferPopup.BuyPersonalOfferClicked -= OnBuyPersonalOfferClicked;

                // Runs whether the popup closed normally, was stopped or threw, so the controller
                // completes in each case.
                Complete(Unit.Nothing);
            }
        }

        private void PulseChanging(float elapsed)
        {
            _offerCountdown?.Update();
        }

        /// <summary>
        /// Assets under the personal offers tag must finish loading before the UI factory creates
        /// the popup. On failure or stop, the method completes the controller itself and returns
        /// null.
        /// </summary>
        private async Task<PersonalOfferPopup> CreatePopup()
        {
            var isAssetsLoaded = await _assetsHandler.RequestAndWait(PersonalOffersAssetsTag, StopToken, ViewContext, _overlayFactory);
            if (!isAssetsLoaded || !IsControllerAlive)
            {
                Log.Error(LogCategory.Feature, "Personal Offers popup assets weren't loaded");
                Complete(Unit.Nothing);
                return null;
            }

            return await _uiFactory.CreateAndInitializeAsync<PersonalOfferPopup>();
        }

        /// <summary>
        /// Counterpart to the PaymentPopupOpened event published in CustomizeBenefitBox.
        /// </summary>
        protected override void OnStop()
        {
            _eventBusPublisher.Publish("Payments.Popup", "PaymentPopupClosed", PaymentPageType.Offers);
        }

        protected override void OnDispose()
        {
            // The popup is null when OnStart exited before creating it.
            _personalOfferPopup?.Dispose();

            _framePulse.FramePulsate -= PulseChanging;
        }

        /// <summary>
        /// The guard flag is set before the first await, so a second click during the payment
        /// command returns early.
        /// </summary>
        private async void OnBuyPersonalOfferClicked()
        {
            if (_isBuying)
            {
                return;
            }

            _isBuying = true;

            Log.Info(LogCategory.Feature | LogCategory.Event | LogCategory.Payments, "Buy personal offer clicked");

            _personalOffersAnalytics.LogUserCompletedAction(_personalOfferParameters.PersonalOffer);

            _eventBusPublisher.PublishSimple("Payments", "PersonalOfferPurchaseStarted");

            var result = await _commandFactory.Get<IBuyPersonalOfferCommand>().Execute(
                this, _personalOfferParameters.PersonalOffer, _personalOfferParameters.TransactionSourceType);

            // The success event needs both a live controller and a Success status. Closing the
            // popup and completing happen for any result.
            if (IsControllerAlive && result == PaymentFlowStatus.Success)
            {
                _eventBusPublisher.PublishSimple("FeatureOfferTopic", "FeatureOfferBoughtSuccessfully");
            }

            _personalOfferPopup.DoClose(Unit.Nothing);

            Complete(Unit.Nothing);
        }

        private Task<Stream> GetBackground()
        {
            return _assetService.GetMediaAssetWithCache(_personalOfferParameters.PersonalOffer.AssetId, BackgroundAssetKey);
        }

        private async Task<OperationResult<Unit>> ShowPopup(PersonalOfferPopup popup)
        {
            // Moves execution onto the game thread environment before the view is shown.
            await SwitchContext.To(_game.GameThreadEnvironment, false);

            return await ViewContext.Show<Unit, AbstractNode>(popup, StopToken);
        }

        private void OnTimerUpdated(TimeSpan timeSpan)
        {
            _personalOfferPopup?.SetTimerText(timeSpan);
        }

        /// <summary>
        /// Expiry closes the popup and completes unless a purchase is running; in that case
        /// OnBuyPersonalOfferClicked closes it after payment returns.
        /// </summary>
        private void OnTimerEnded()
        {
            if (_isBuying)
            {
                return;
            }

            _personalOfferPopup?.DoClose(Unit.Nothing);

            Complete(Unit.Nothing);
        }

        private void CustomizeBenefitBox()
        {
            // The opened event is published for every offer. The extra benefits box is configured
            // only when the offer reports additional benefits, using the popup's container and the
            // offer's AllBenefits.
            _eventBusPublisher.Publish("Payments.Popup", "PaymentPopupOpened", PaymentPageType.Offers);

            if (!_personalOfferParameters.PersonalOffer.HasAdditionalBenefits)
            {
                return;
            }

            var extraBenefitsBoxEventData = new SetExtraBenefitsBoxEventData
            {
                Container = _personalOfferPopup.ExtraBenefitsContainer,
                Benefits = _personalOfferParameters.PersonalOffer.AllBenefits,
                PaymentPageType = PaymentPageType.Offers
            };

            _eventBusPublisher.Publish("ExtraBenefitsBox",
                "ExtraBenefitsBox.SetExtraBenefitsOnView", extraBenefitsBoxEventData);
        }
    }
}
