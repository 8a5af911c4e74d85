/*
 * Tells the user about expired wands, but only once they open the cards gallery, where the popup
 * is shown in the gallery's own view context. On initialize it reads the service's current expired
 * model and subscribes to WandsAdded and WandsExpired. A WandsExpired event stores the new model
 * and starts listening for the gallery-opened event. A WandsAdded event with a positive amount
 * stops that listening. When the gallery opens, a popup chosen by whether the model has cards is
 * shown, and the gallery subscription is dropped until the next expiry event.
 */
using System;
using Autofac;
using EventBus;
using EventBus.Extensions;
using EventBus.Serializable;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI.ViewContext;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.ShinyWand.Api.Model;
using BRITEVEX.ShinyWand.Contracts;
using BRITEVEX.ShinyWand.View;
using BRITEVEX.ShinyWand.Controller.ChooseForMe;
using BRITEVEX.ShinyWand.Service;

namespace BRITEVEX.ShinyWand.Controller.Expired
{
    public class ShinyWandExpiredActivationController : ControllerBase
    {
        private readonly IShinyWandService _service;
        private readonly IEventBusService _eventBus;
        private readonly IControllerRunner _controllerRunner;
        private readonly IViewContextProvider _viewContextProvider;

        /// <summary>
        /// Starts as Empty, so the field is never null before OnInitialize; it is then replaced by
        /// the service's Expired value and by each WandsExpired payload.
        /// </summary>
        private ShinyWandExpiredModel _expirationModel = ShinyWandExpiredModel.Empty;
        /// <summary>
        /// Handle for the gallery-opened subscription; subscribing always disposes the previous
        /// handle first, so only one handler is attached at a time.
        /// </summary>
        private IDisposable _subscription;

        public ShinyWandExpiredActivationController(IShinyWandService service,
            IEventBusService eventBus,
            IControllerRunner controllerRunner,
            IViewContextProvider viewContextProvider)
        {
            _service = service;
            _eventBus = eventBus;
            _controllerRunner = controllerRunner;
            _viewContextProvider = viewContextProvider;
        }

        protected override void OnInitialize()
        {
            _expirationModel = _service.Expired;
            SubscribeForServiceUpdates();

            // If Wands are expired in Lobby, we need to wait until user will open SlotoCards gallery to notify them
            if (_expirationModel.Amount > 0 && _service.UserState.Amount == 0) SubscribeForSlotoCardsGalleryOpened();
        }

        private void OnSlotoCardsGalleryOpened(GalleryOpenedData data)
        {
            // The event's ChildContextId selects the view context that the popup is shown in.
            ShowWandsExpiredPopup(data.ChildContextId);
            // Dropped after the attempt whether or not a popup was shown, so each expiry produces
            // at most one popup.
            UnsubscribeForSlotoCardsGalleryOpened();
        }

        private void SubscribeForServiceUpdates()
        {
            // Removing the handlers first keeps a repeated call from attaching them twice.
            UnsubscribeFromServiceUpdates();
            _service.WandsAdded += OnWandsAdded;
            _service.WandsExpired += OnWandsExpired;
        }

        private void UnsubscribeFromServiceUpdates()
        {
            _service.WandsAdded -= OnWandsAdded;
            _service.WandsExpired -= OnWandsExpired;
        }

        private void OnWandsAdded(ShinyWandUserStateModel model)
        {
            // Received wands make the expiry notice moot; an add with amount 0 leaves the wait in
            // place.
            if (model.Amount > 0)
            {
                UnsubscribeForSlotoCardsGalleryOpened();
            }
        }

        private void OnWandsExpired(ShinyWandExpiredModel model)
        {
            // This model, not the service's value, is what the popup shows when the gallery opens.
            _expirationModel = model;
            SubscribeForSlotoCardsGalleryOpened();
        }

        private void SubscribeForSlotoCardsGalleryOpened()
        {
            UnsubscribeForSlotoCardsGalleryOpened();
            // The cast throws InvalidCastException unless the bus also implements
            // IEventBusDeserializableSubscriber; the payload of topic "SM.SlotoCardsV2", event
            // "GalleryOpened" is deserialized into GalleryOpenedData.
            _subscription = ((IEventBusDeserializableSubscriber)_eventBus).SubscribeDeserializableData<GalleryOpenedData>("SM.SlotoCardsV2", "GalleryOpened", OnSlotoCardsGalleryOpened);
        }

        private void UnsubscribeForSlotoCardsGalleryOpened()
        {
            _subscription?.Dispose();
        }

        private void ShowWandsExpiredPopup(string contextId)
        {
            // An invalid model or an unknown context id shows nothing.
            if (_expirationModel.IsValid && _viewContextProvider.TryGet(contextId, out var viewContext))
            {
                // Both popups get the same model through WithData; their task is not awaited here,
                // and DisposeToken ends them together with this controller.
                if (_expirationModel.HasCards)
                {
                    _controllerRunner.Run<ShinyWandChooseForMePopupController, ShinyWandResult>(this, c => c.WithData(_expirationModel), null, viewContext, DisposeToken);
                }
                else
                {
                    _controllerRunner.Run<ShinyWandExpiredPopupController, ShinyWandResult>(this, c => c.WithData(_expirationModel), null, viewContext, DisposeToken);
                }
            }
        }
        
        protected override void OnStart()
        {

        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
            // Detaches the gallery subscription and both service handlers so no callback reaches a
            // disposed controller.
            _subscription?.Dispose();
            UnsubscribeFromServiceUpdates();
            UnsubscribeForSlotoCardsGalleryOpened();
        }
    }
}
