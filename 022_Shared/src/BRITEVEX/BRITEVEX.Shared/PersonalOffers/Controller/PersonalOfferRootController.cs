/*
 * Coordinates personal offers in the lobby, keeping the deal button and its countdown in step with
 * the service's active offer. Offers are shown either through the feature offer service or as a
 * popup controller. Requests arrive from event bus topics, the deal button click, service events
 * and the timer, and all of them funnel into TryShowPersonalOffer, which lets only one offer show
 * at a time. Decoy and Double offers wait until the InAppsShown event has fired once. Purchases
 * requested over the bus build their parameters from the payment page template and then run
 * IBuyPersonalOfferCommand.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Core.Controllers.Infra;
using EventBus;
using EventBus.Extensions;
using Evtero;
using Evtero.Ext;
using Evtero.Threading;
using PaymentPageTemplate.API;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Extensions.Logs;
using BRITEVEX.FeatureOffer.API;
using BRITEVEX.Payments.API.Analytics;
using BRITEVEX.Payments.API.Model;
using BRITEVEX.PersonalOffers.API;
using BRITEVEX.PersonalOffers.API.Commands;
using BRITEVEX.PersonalOffers.API.Model;
using BRITEVEX.PersonalOffers.API.Service;
using BRITEVEX.Shared.PersonalOffers.Analytics;
using BRITEVEX.Shared.PersonalOffers.Controller.Parameters;
using XLog;

namespace BRITEVEX.Shared.PersonalOffers.Controller
{
    using IControllerFactory = BRITEVEX.AutofacExtensions.Factories.IControllerFactory;

    public class PersonalOfferRootController : ControllerBase
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(PersonalOfferRootController));
        private readonly IControllerFactory _controllerFactory;
        private readonly IPersonalOffersService _poService;
        private readonly IPersonalOfferButton _offerButton;
        private readonly IFeatureOfferService _featureOfferService;
        private readonly IEventBusService _eventBusService;
        private readonly IOverlayFactory _overlayFactory;
        private readonly Game _game;
        private readonly IPersonalOfferTimeTicker _offerTimeTicker;
        private readonly ICommandFactory _commandFactory;
        private readonly IPaymentPageTemplateService _paymentPageTemplateService;
        private readonly PersonalOffersAnalytics _analytics;

        /// <summary>
        /// Event bus subscriptions made in OnInitialize and disposed in OnDispose. The InApps
        /// subscription is also disposed as soon as its event first fires.
        /// </summary>
        private IDisposable _featureOfferSubscription;
        private IDisposable _inAppsSubscription;
        private IDisposable _openOfferSubscription;
        private IDisposable _purchaseOfferSubscription;
        private IDisposable _openOfferByTemplateIdSubscription;

        /// <summary>
        /// Guard flags: while one is set, further show or purchase requests are dropped rather than
        /// queued.
        /// </summary>
        private bool _isShowingPersonalOffer;
        private bool _isBuying;
        /// <summary>
        /// Completed by the first InAppsShown event. Feature-offer types await it before
        /// triggering, and once it has completed, later awaits pass at once.
        /// </summary>
        private readonly TaskCompletionSource<bool> _syncTcs = new TaskCompletionSource<bool>();
        
        /// <summary>
        /// Offer types listed here are shown by the feature offer service, and every other type is
        /// shown as a PersonalOfferPopupController.
        /// </summary>
        private readonly Dictionary<PersonalOfferType, FeatureOffer.API.FeatureOfferType> _offerMap =
            new Dictionary<PersonalOfferType, FeatureOffer.API.FeatureOfferType>
            {
                { PersonalOfferType.Decoy, FeatureOffer.API.FeatureOfferType.DecoyOffer },
                { PersonalOfferType.Double, FeatureOffer.API.FeatureOfferType.DoubleOffer },
            };

        public PersonalOfferRootController(IPersonalOfferButton personalOfferButton, IControllerFactory controllerFactory, IPersonalOffersService personalOffersService, IEventBusService eventBusService, IFeatureOfferService featureOfferService, IOverlayFactory overlayFactory, Game game, IPersonalOfferTimeTicker offerTimeTicker, ICommandFactory commandFactory, IPaymentPageTemplateService paymentPageTemplateService, PersonalOffersAnalytics analytics)
        {
            _offerButton = personalOfferButton;
            _controllerFactory = controllerFactory;
            _poService = personalOffersService;
            _eventBusService = eventBusService;
            _featureOfferService = featureOfferService;
            _overlayFactory = overlayFactory;
            _game = game;
            _offerTimeTicker = offerTimeTicker;
            _commandFactory = commandFactory;
            _paymentPageTemplateService = paymentPageTemplateService;
            _analytics = analytics;
        }

        /// <summary>
        /// These hooks live until OnDispose, so they outlast a stop. The ticker is driven by the
        /// game's frame pulse and reports back through Updated and Ended.
        /// </summary>
        protected override void OnInitialize()
        {
            _inAppsSubscription = _eventBusService.SubscribeSimple("InApps", "InAppsShown", OnLoginInAppsShown);
            _featureOfferSubscription = _eventBusService.SubscribeSimple("FeatureOfferTopic", "FeatureOfferBoughtSuccessfully", OnFeatureOfferBoughtSuccessfully);
            _openOfferSubscription = _eventBusService.SubscribeSimple("PersonalOffers", "OpenPersonalOfferFromInApp", OnPersonalOfferTriggeredFromInApp);
            _openOfferByTemplateIdSubscription = _eventBusService.Subscribe<string>("PersonalOffers", "OpenPersonalOfferFromInAppByTemplateId", OnPersonalOfferTriggeredByTemplateId);
            _purchaseOfferSubscription = _eventBusService.Subscribe<TransactionSourceType>("PersonalOffers", "PurchasePersonalOffer", OnPurchasePersonalOffer);

            _offerButton.BuyPersonalOfferClick += OnBuyPersonalOfferClick;

            _offerTimeTicker.SetFramePulse(_game.FramePulse);
            _offerTimeTicker.Updated += OnTimerUpdated;
            _offerTimeTicker.Ended += OnTimerEnded;
        }

        protected override async void OnStart()
        {
            // Subscribed before the await so that offer changes raised while the active offer
            // loads still reach the handler.
            _poService.ActiveOffersChanged += OnActiveOfferChanged;
            
            var offer = await _poService.GetActiveOffer();

            // The controller may have stopped during the load, and if so nothing further runs.
            if (!IsControllerAlive)
                return;
            
            TryRefreshDealButton(offer);

            // An active offer that has not been shown yet is shown right away as a dialog.
            if (offer != PersonalOfferModel.Empty && !offer.Shown)
            {
                await TryShowPersonalOffer(offer, BuyActionSource.PoDialog);
                
                if (!IsControllerAlive)
                    return;
            }

            // Show requests are only listened to once the startup offer has been handled, so
            // requests raised earlier are not acted on.
            _poService.ShowActiveOfferRequested += OnShowActiveOfferRequested;
        }

        /// <summary>
        /// Undoes only what OnStart set up; the bus, button and ticker hooks stay until OnDispose.
        /// </summary>
        protected override void OnStop()
        {
            _poService.ShowActiveOfferRequested -= OnShowActiveOfferRequested;
            _poService.ActiveOffersChanged -= OnActiveOfferChanged;
            
            _offerButton.Hide();
        }

        protected override void OnDispose()
        {
            _openOfferSubscription.DisposeIfNotNull();
            _inAppsSubscription.DisposeIfNotNull();
            _featureOfferSubscription.DisposeIfNotNull();
            _purchaseOfferSubscription.DisposeIfNotNull();
            _openOfferByTemplateIdSubscription.DisposeIfNotNull();

            _offerButton.BuyPersonalOfferClick -= OnBuyPersonalOfferClick;

            _offerTimeTicker.Updated -= OnTimerUpdated;
            _offerTimeTicker.Ended -= OnTimerEnded;
        }

        /// <summary>
        /// When the countdown ends, the button is hidden and the service is asked to reload its
        /// active offer.
        /// </summary>
        private async void OnTimerEnded()
        {
            _offerButton.Hide();
            await _poService.ReloadActiveOffer();
        }

        private void OnTimerUpdated(TimeSpan timeSpan)
        {
            _offerButton.UpdateTimer(timeSpan);
        }

        private void OnPersonalOfferTriggeredFromInApp()
        {
            // An expired active offer is not shown; instead a new one is triggered with
            // InAppOffer.
            if (_poService.ActiveOffer.HasExpired)
            {
                _poService.TriggerOffer(TriggerType.InAppOffer);
                return;
            }

            OnPersonalOfferInAppClick();
        }
        
         private async void OnPersonalOfferTriggeredByTemplateId(string actionData)
        {
            // The template's offer is shown if it is already active. Otherwise it is triggered and
            // looked up once more, and a warning is logged if it is still missing.
            if (_poService.TryGetActiveOfferByTemplateId(actionData, out var poModel))
            {
                OnShowOfferByTemplateId(poModel);
            }
            else
            {
                await _poService.TriggerOfferByTemplateId(actionData);
                
                if (!IsControllerAlive)
                    return;
                
                if (_poService.TryGetActiveOfferByTemplateId(actionData, out poModel))
                {
                    OnShowOfferByTemplateId(poModel);
                }
                else
                {
                    Log.Warn($"Failed to trigger offer with template id : {actionData}");
                }
            }
        }
        
        private async void OnPurchasePersonalOffer(TransactionSourceType transactionSourceType)
        {
            // Only one purchase runs at a time, and _isBuying is cleared after the buy command
            // returns.
            if (_isBuying)
                return;

            _isBuying = true;

            // A purchase always uses the service's current active offer, with ClickOnPoInLobby as
            // the action source.
            var offerParams = await GetOfferParametersForPurchase(_poService.ActiveOffer, BuyActionSource.ClickOnPoInLobby, transactionSourceType);

            if (!IsControllerAlive || offerParams == BuyPersonalOfferParameters.Empty)
                return;

            await _commandFactory.Get<IBuyPersonalOfferCommand>().Execute(this, offerParams.PersonalOffer, offerParams.TransactionSourceType);

            _isBuying = false;
        }
        
        /// <summary>
        /// Fetches the template for the offer's PaymentPageId and then builds the view model,
        /// returning Empty if the controller stopped during the fetch. The offer's EndTime is
        /// carried into the parameters unchanged.
        /// </summary>
        private async Task<BuyPersonalOfferParameters> GetOfferParametersForPurchase(PersonalOfferModel personalOffer, BuyActionSource buyActionSource, TransactionSourceType transactionSourceType)
        {
            var paymentPageTemplateModel = await _paymentPageTemplateService.GetPaymentPageById(personalOffer.PaymentPageId);
            
            if (!IsControllerAlive)
                return BuyPersonalOfferParameters.Empty;
            
            var poViewModel = _commandFactory.Get<IBuildPersonalOfferViewModelCommand>().Execute(personalOffer, paymentPageTemplateModel);
            return new BuyPersonalOfferParameters(poViewModel, buyActionSource, personalOffer.EndTime, transactionSourceType);
        }

        private async void OnFeatureOfferBoughtSuccessfully()
        {
            await _poService.ReloadActiveOffer();
        }

        private async void OnPersonalOfferInAppClick()
        {
            Log.Info("Try to show offer from InApp.");

            await TryShowPersonalOffer(_poService.ActiveOffer, BuyActionSource.ClickOnPoInLobby);
        }

        private async void OnShowOfferByTemplateId(PersonalOfferModel personalOffer)
        {
            Log.Info("Try to show offer from InApp by template id.");

            await TryShowPersonalOffer(personalOffer, BuyActionSource.ClickOnPoInLobby);
        }

        /// <summary>
        /// Runs once, because the subscription is disposed here; completing _syncTcs releases any
        /// feature-offer show waiting on it.
        /// </summary>
        private void OnLoginInAppsShown()
        {
            _inAppsSubscription.DisposeIfNotNull();
            _syncTcs.SetResult(true);
        }

        private async void OnBuyPersonalOfferClick()
        {
            Log.Info("Try to show offer from Deal button.");
            
            // The click is logged to analytics before the show is attempted.
            _analytics.LogDealButtonClicked(_poService.ActiveOffer?.OfferId);

            await TryShowPersonalOffer(_poService.ActiveOffer, BuyActionSource.ClickOnPoInLobby);
        }

        /// <summary>
        /// The deal button follows the service's ActiveOffer and is refreshed even when the
        /// received array is empty; the array itself is only scanned to pick an offer to pop up.
        /// </summary>
        private async void OnActiveOfferChanged(PersonalOfferModel[] personalOffers)
        {
            Log.Info("Active offers updated");
            
            var currentOffer = _poService.ActiveOffer;
            
            TryRefreshDealButton(currentOffer);
            
            if (personalOffers.Length == 0)
            {
                Log.Warn("No new offers, nothing to update");
                return;
            }

            var newOffer = PersonalOfferModel.Empty;
            
            // The first offer in array order that needs showing on first activation and is not yet
            // Shown wins. For [A shown, B unshown, C unshown], B is shown and C waits.
            foreach (var offer in personalOffers)
            {
                if (offer.NeedShowOnFirstActivation() && !offer.Shown)
                {
                    newOffer = offer;
                    break;
                }
            }

            if (newOffer == PersonalOfferModel.Empty)
                return;

            await TryShowPersonalOffer(newOffer, BuyActionSource.PoDialog);
        }
        
        /// <summary>
        /// The ticker is given every offer, Empty included. PersonalOfferChanged is published only
        /// for a non-empty offer whose id differs from the ticker's OfferId after SetData.
        /// </summary>
        private void TryRefreshDealButton(PersonalOfferModel offer)
        {
            _offerTimeTicker.SetData(offer);

            if (offer != PersonalOfferModel.Empty && offer.OfferId != _offerTimeTicker.OfferId)
            {
                Log.Info($"Try to show offer on Deal button. Offer id = {offer.OfferId}");
                _eventBusService.PublishSimple("PersonalOffers", "PersonalOfferChanged");
            }
        }
        
        private async Task OnShowActiveOfferRequested()
        {
            Log.Info("Try to show offer by request.");

            await TryShowPersonalOffer(_poService.ActiveOffer, BuyActionSource.PoDialog);
        }

        /// <summary>
        /// Requests made while another offer is showing are ignored, and expired offers are
        /// rejected before the flag is set. The flag is cleared once the show completes.
        /// </summary>
        private async Task TryShowPersonalOffer(PersonalOfferModel personalOffer, BuyActionSource actionSource)
        {
            if (_isShowingPersonalOffer)
                return;
            
            if (personalOffer.HasExpired)
            {
                Log.Warn($"Unable to show offer with id {personalOffer.OfferId}: offer is expired");
                return;
            }

            _isShowingPersonalOffer = true;
            
            await ShowOfferInternal(personalOffer, actionSource);
            
            _isShowingPersonalOffer = false;
        }
        
        private async Task ShowOfferInternal(PersonalOfferModel personalOffer, BuyActionSource actionSource)
        {
            // Continues on the game thread before any logging or UI work.
            await SwitchContext.To(_game.GameThreadEnvironment, false);

            Log.Info($"Try to show personal offer with id {personalOffer.OfferId}");

            // An Empty offer ends the show with only a log.
            if (personalOffer == PersonalOfferModel.Empty)
            {
                Log.Info("There is no active personal offer!");
                return;
            }
            
            if (_offerMap.ContainsKey(personalOffer.OfferTypeId))
            {
                // Waits for the first InAppsShown event; the controller may stop meanwhile, hence
                // the alive check.
                await _syncTcs.Task;

                if (IsControllerAlive)
                {
                    await TriggerOffer(personalOffer.PaymentPageId, personalOffer.OfferId, _offerMap[personalOffer.OfferTypeId]);
                    
                    // Marked Shown only after the feature offer trigger returns while the
                    // controller is alive.
                    personalOffer.Shown = true;
                }
            }
            else
            {
                // Failures here are logged by message only and not rethrown, so
                // TryShowPersonalOffer still clears its flag.
                try
                {
                    // Popups always use the PersonalOfferFacelift transaction source, whatever
                    // actionSource is.
                    var buyOfferParams = await GetOfferParametersForPurchase(personalOffer, actionSource, TransactionSourceType.PersonalOfferFacelift);

                    if (IsControllerAlive && buyOfferParams != BuyPersonalOfferParameters.Empty)
                    {
                        // Shown is set through the callback handed to CreateAndAddController
                        // rather than after the await.
                        await this.CreateAndAddController<PersonalOfferPopupController, Unit>(_controllerFactory, _overlayFactory, controller => controller.WithData(buyOfferParams), () => { personalOffer.Shown = true; });
                    }
                }
                catch (Exception exception)
                {
                    Log.Error(exception.Message);
                }
            }
        }

        /// <summary>
        /// Wraps the offer in FeatureOfferData with an Unknown trigger and InPopupsQueue display,
        /// and passes the controller's StopToken to the service.
        /// </summary>
        private Task TriggerOffer(int paymentPageId, string offerId, FeatureOffer.API.FeatureOfferType featureOfferType)
        {
            var triggerData = new FeatureOfferData(
                FeatureOfferTrigger.Unknown,
                featureOfferType,
                paymentPageId,
                FeatureOfferDisplayType.InPopupsQueue,
                offerId);
            
            return _featureOfferService.Trigger(triggerData, StopToken);
        }
    }
}
