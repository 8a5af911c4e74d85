/*
 * Drives the personal offer button and the buy-offer popup. Initialization subscribes to the login
 * in-apps bus event and to button clicks. Start subscribes to show requests, fetches the active
 * offer, updates the button, opens the offer if it hasn't been shown and then listens to the
 * service. Every path leads to ShowOfferInternal. On the game thread it sends feature offers to
 * the decoy trigger once login in-apps were shown, refreshes an open popup showing the same offer,
 * or else opens one popup at a time under a one-slot semaphore. Stop removes the subscriptions and
 * hides the button.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Shared.PersonalOffersCommon.View;
using SYDENOR.Common.View;
using Autofac;
using Core;
using XLog;
using BRITEVEX.Payments.API.Analytics;
using BRITEVEX.FeatureOffer.API;
using BRITEVEX.PersonalOffers.API;
using BRITEVEX.PersonalOffers.API.Model;
using EventBus;
using EventBus.Extensions;
using Evtero;
using Evtero.Ext;
using Evtero.Threading;
using BRITEVEX.PersonalOffers.API.Contracts.Service;
using SM.Segmentation.API;

namespace BRITEVEX.Shared.PersonalOffersCommon.Controller
{
    using IPersonalOfferButton = BRITEVEX.Shared.PersonalOffersCommon.View.IPersonalOfferButton;
    using IControllerFactory = BRITEVEX.AutofacExtensions.Factories.IControllerFactory;

    public class PersonalOfferButtonController : SYDENOR.Common.Controllers.Infra.ControllerWithNotifierBase
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(PersonalOfferButtonController));
        private readonly Game _game;
        private readonly IPersonalOfferButton _offerButton;
        protected readonly IControllerFactory _controllerFactory;
        protected readonly IOverlayFactory _overlayFactory;
        protected readonly IPersonalOffersService _poService;
        /// <summary>
        /// Set by the add callback while a popup is open and cleared when it closes; it lets a
        /// repeat show of the same offer refresh the popup instead of reopening it.
        /// </summary>
        protected BuyPersonalOfferController _activeBuyOfferController;
        private readonly IFeatureProvider _featureProvider;
        /// <summary>
        /// A count of 1 lets only one popup show run at a time; later calls wait on it.
        /// </summary>
        private readonly SemaphoreSlim _semaphoreSlim;
        private readonly IFeatureOfferService _featureOfferService;
        private readonly IEventBusSubscriber _eventBusSubscriber;
        private IDisposable _offerSubscription;
        private IDisposable _openOfferSubscription;
        /// <summary>
        /// Completed by OnLoginInAppsShown and never reset, so feature offers wait for that event
        /// once and run at once afterwards.
        /// </summary>
        private readonly TaskCompletionSource<bool> _syncTcs = new TaskCompletionSource<bool>();

        public PersonalOfferButtonController(
            Game game,
            IPersonalOfferButton personalOfferButton,
            IControllerFactory controllerFactory,
            IOverlayFactory overlayFactory,
            IPersonalOffersService personalOffersService,
            IEventBusSubscriber eventBusSubscriber,
            IFeatureProvider featureProvider,
            IFeatureOfferService featureOfferService)
        {
            _game = game;
            _offerButton = personalOfferButton;
            _controllerFactory = controllerFactory;
            _overlayFactory = overlayFactory;
            _poService = personalOffersService;
            _eventBusSubscriber = eventBusSubscriber;
            _featureProvider = featureProvider;
            _featureOfferService = featureOfferService;
            _semaphoreSlim = new SemaphoreSlim(1);
        }

        protected override void OnInitializeEx()
        {
            // Subscribed during initialization, before OnStartAsync, and removed either when it
            // fires or on stop.
            _offerSubscription = _eventBusSubscriber.SubscribeSimple("InApps", "LoginInAppsShown",
                OnLoginInAppsShown);
            _offerButton.BuyPersonalOfferClick += OnBuyPersonalOfferClick;
        }

        protected override async Task OnStartAsync()
        {
            _openOfferSubscription = _eventBusSubscriber.SubscribeSimple("PersonalOffer",
                "ShowPersonalOffer", OnBuyPersonalOfferClick);

            var offer = await _poService.GetActiveOffer();
            // With no active offer, DateTime.MinValue is passed as the end time.
            _offerButton.UpdatePersonalOfferState(offer?.EndTime ?? DateTime.MinValue);
            _offerButton.LuckySpinOffer = _featureProvider.IsSegmentIdEnabled(GameFeature.LuckySpin);

            if (offer != null && !offer.Shown)
            {
                // Awaited before the service events below are hooked, so an offer change raised
                // during this show doesn't reach this controller.
                await ShowOfferInternal(BuyActionSource.GameLaunch);
            }

            _poService.ActiveOfferChanged += OnActiveOfferChanged;
            _poService.ShowActiveOfferRequested += OnShowActiveOfferRequested;
        }

        private void OnLoginInAppsShown()
        {
            _offerSubscription.DisposeIfNotNull();
            // Disposing first means the event is handled once; completing _syncTcs releases any
            // feature offer waiting in ShowOfferInternal.
            _syncTcs.SetResult(true);
        }

        protected override Task OnStopAsync()
        {
            _openOfferSubscription.DisposeIfNotNull();
            _offerSubscription.DisposeIfNotNull();
            _poService.ShowActiveOfferRequested -= OnShowActiveOfferRequested;
            _poService.ActiveOfferChanged -= OnActiveOfferChanged;
            _offerButton.HideButton();
            return Task.CompletedTask;
        }

        protected override void OnDisposeEx()
        {
            _offerButton.BuyPersonalOfferClick -= OnBuyPersonalOfferClick;
        }

        /// <summary>
        /// Both button clicks and the ShowPersonalOffer bus event land here, tagged as
        /// ButtonOnFlagAnimation.
        /// </summary>
        private async void OnBuyPersonalOfferClick()
        {
            await ShowOfferInternal(BuyActionSource.ButtonOnFlagAnimation);
        }

        private async void OnActiveOfferChanged(IPersonalOfferModel personalOffer)
        {
            _offerButton.UpdatePersonalOfferState(personalOffer?.EndTime ?? DateTime.MinValue);
            // Every offer change also tries to show the offer, reported as GameLaunch.
            await ShowOfferInternal(BuyActionSource.GameLaunch);
        }

        private async Task OnShowActiveOfferRequested(Unit value)
        {
            await ShowOfferInternal(BuyActionSource.GameLaunch);
        }

        private async Task ShowOfferInternal(BuyActionSource actionSource)
        {
            // The rest runs on the game thread, where controller state and views are touched.
            await SwitchContext.To(_game.GameThreadEnvironment);

            // The controller may have stopped while the switch was pending.
            if (!IsControllerAlive)
            {
                return;
            }

            var currentOffer = _poService.ActiveOffer;
            // Feature offers never open the popup; they only go to the decoy trigger.
            if(currentOffer != null && currentOffer.OfferTypeId == PersonalOfferType.FeatureOffer)
            {
                await _syncTcs.Task;
                // Checked again because the controller may have stopped while waiting for login
                // in-apps.
                if (IsControllerAlive)
                {
                    await TriggerDecoyOffer(currentOffer.PaymentPageId);
                    currentOffer.Shown = true;
                }

                return;
            }

            // Same offer id as the open popup: update it in place. A different offer falls through
            // and waits on the semaphore until the open popup closes.
            if (_activeBuyOfferController != null && currentOffer != null &&
                _activeBuyOfferController.CurrentOffer.OfferId == currentOffer.OfferId)
            {
                _activeBuyOfferController.RefreshOffer(currentOffer);
                return;
            }

            try
            {
                // StopToken cancels the wait when the controller stops; the early return skips
                // Release because the slot was never taken.
                await _semaphoreSlim.WaitAsync(StopToken);
            }
            catch (OperationCanceledException exc)
            {
                Log.Info($"Show personal offer canceled. Exception: {exc}");
                return;
            }

            // Checked again after the wait, because the offer may have expired or the controller
            // stopped; otherwise the slot is released at once.
            if (IsControllerAlive && currentOffer != null && !currentOffer.HasExpired)
            {
                try
                {
                    await ShowOfferPopup(actionSource, currentOffer);
                }
                finally
                {
                    // Cleared before Release, so the next waiter doesn't see a popup that has
                    // already closed.
                    _activeBuyOfferController = null;
                    _semaphoreSlim.Release();
                }
            }
            else
            {
                _semaphoreSlim.Release();
            }
        }

        /// <summary>
        /// Creates a BuyPersonalOfferController for the offer. The callback stores it and marks the
        /// offer shown. When the returned result has completed with a value above zero, the active
        /// offer is fetched again; a result of 0 skips this.
        /// </summary>
        private async Task ShowOfferPopup(BuyActionSource actionSource, IPersonalOfferModel personalOffer)
        {
            var buyOfferParams = new BuyPersonalOfferParameters(personalOffer, actionSource);
            var s = await this.CreateAndAddController<BuyPersonalOfferController, double>(
                _controllerFactory,
                _overlayFactory,
                cf => cf.CreateEx<BuyPersonalOfferController, BuyPersonalOfferParameters>(buyOfferParams),
                c =>
                {
                    _activeBuyOfferController = c;
                    personalOffer.Shown = true;
                });

            if (s.IsCompleted && s.Result > 0)
            {
                await _poService.GetActiveOffer();
            }
        }

        /// <summary>
        /// Starts a decoy feature offer with the AutoTriggerByIgnoreBuy trigger for the given
        /// payment page; StopToken cancels it.
        /// </summary>
        private Task TriggerDecoyOffer(int paymentPageId)
        {
            return 
                _featureOfferService.Trigger(
                    FeatureOfferTrigger.AutoTriggerByIgnoreBuy,
                    FeatureOfferType.Decoy, 
                    null,
                    paymentPageId, 
                    StopToken);
        }
    }
}
