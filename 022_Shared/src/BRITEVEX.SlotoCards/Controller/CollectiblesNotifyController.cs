/*
 * Shows an in-game notification each time the collectibles service reports received cards, and
 * publishes this controller's view context through shared storage. OnStart registers the context,
 * subscribes, and turns IsShowMessageImmediatly on while it processes the service's cached events;
 * OnStop undoes all three. In popup mode it turns the flag off until the notification queue has
 * finished with the message, then turns it back on and processes the cache again. In main-banner
 * mode it only enqueues the notification.
 */
using System;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View;
using BRITEVEX.InGameNotifications.API.Contracts.Repository;
using BRITEVEX.InGameNotifications.API.Model;
using BRITEVEX.SlotoCards.API.Events;
using BRITEVEX.SlotoCards.API.Service;
using BRITEVEX.SlotoCards.API.Storage;
using XLog;

namespace BRITEVEX.SlotoCards.Controller
{
    public class CollectiblesNotifyController : UIControllerBase
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(CollectiblesNotifyController));

        public class Parameters
        {
            public ViewTypeToShow ViewType;
        }

        private readonly Parameters _parameters;
        private readonly ICollectiblesService _collectiblesService;
        private readonly ICollectiblesNotifyViewContextStorage _viewContextStorage;
        private readonly IInGameNotificationsRepositoryProducer _notificationsProducer;

        public CollectiblesNotifyController(Parameters parameters, IUIFactory uiFactory, IOverlayFactory overlayFactory,
            ICollectiblesService collectiblesService, ICollectiblesNotifyViewContextStorage viewContextStorage,
            IInGameNotificationsRepositoryProducer notificationsProducer) : base(uiFactory, overlayFactory)
        {
            // A null Parameters falls back to defaults, which gives ViewType Popup, the enum's
            // zero value.
            _parameters = parameters ?? new Parameters();
            _collectiblesService = collectiblesService;
            _viewContextStorage = viewContextStorage;
            _notificationsProducer = notificationsProducer;
        }

        public ViewTypeToShow ViewType => _parameters.ViewType;

        protected override void OnInitialize()
        {
        }

        protected override void OnStart()
        {
            _viewContextStorage.ViewContext.Set(ViewContext);
            _collectiblesService.CardsReceived += OnCardsReceived;
            ShowMessagesNow();
        }

        /// <summary>
        /// Being async void, it has no caller to report to, so failures of ProcessEventsCache are
        /// logged here.
        /// </summary>
        private async void ShowMessagesNow()
        {
            _collectiblesService.IsShowMessageImmediatly = true;
            try
            {
                await _collectiblesService.ProcessEventsCache();
            }
            catch (Exception e)
            {
                Log.Error("Unable to process the cached cards received events", e);
            }
        }

        private async void OnCardsReceived(CardsReceivedEventArgs e)
        {
            // Ignores events once the controller is no longer alive, and ignores events that carry
            // no cards.
            if (!IsControllerAlive || e.CardModels == null || e.CardModels.Length == 0)
            {
                return;
            }
            // The card count becomes the notification's title and value; for example, three cards
            // give Title "3" and ValueInTitle 3.
            var count = e.CardModels.Length;
            var notification = new InGameNotificationModel
            {
                Title = count.ToString(),
                ValueInTitle = count,
                Type = InGameNotificationType.CollectiblesCardsReceived
            };
            if (ViewType == ViewTypeToShow.MainBanner)
            {
                _notificationsProducer.AddToQueue(notification);
                return;
            }
            // Popup mode clears the flag before waiting for the queued notification and restores
            // it only afterwards.
            _collectiblesService.IsShowMessageImmediatly = false;
            try
            {
                await _notificationsProducer.AddToQueueAndWait(notification);
            }
            catch (Exception ex)
            {
                Log.Error("Unable to show the cards received notification", ex);
            }
            if (IsControllerAlive)
            {
                ShowMessagesNow();
            }
        }

        protected override void OnStop()
        {
            _collectiblesService.CardsReceived -= OnCardsReceived;
            _collectiblesService.IsShowMessageImmediatly = false;
            // Clears the shared context only if it is still this controller's, so a context stored
            // later by another instance is kept.
            if (ReferenceEquals(_viewContextStorage.ViewContext.Value, ViewContext))
            {
                _viewContextStorage.ViewContext.Set(null);
            }
        }

        protected override void OnDispose()
        {
        }
    }
}
