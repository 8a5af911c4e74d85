/*
 * Shows the inbox (gifts) icon in the bottom bar and keeps its badges in step with
 * InboxIconViewModel updates from the event bus. The subscription is made on initialize, before
 * the view exists, so updates that arrive early are only stored in _cachedModel. Once OnStart has
 * created the view asynchronously, it applies the cached model and reports the icon available.
 * Clicking the icon publishes a request to open the player profile on its gifts page.
 */
using System;
using Autofac;
using Core.Controllers;
using EventBus;
using EventBus.Extensions;
using JetBrains.Annotations;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Utils;
using SYDENOR.Common;
using SYDENOR.Common.View;
using BRITEVEX.Analytics;
using BRITEVEX.Arena.Panels.Bottom.Icons.Views;
using BRITEVEX.Arena.UiConfigurations.Settings;
using BRITEVEX.PlayerProfile.API;
using BRITEVEX.PlayerProfile.Inbox.API.Model;
using UnityEngine.Scripting;

namespace BRITEVEX.Arena.Panels.Bottom.Icons
{
    public class InboxIconController : BottomIconControllerBase
    {
        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("InboxIconController");

        private readonly IUIFactory _uiFactory;
        private readonly IEventBusService _eventBus;
        private IDisposable _subscription;
        /// <summary>
        /// Starts as a default model so the first view refresh has data even if no update has
        /// arrived yet; every update replaces it.
        /// </summary>
        private InboxIconViewModel _cachedModel = new InboxIconViewModel();
        private InboxIconView _view;

        public InboxIconController([NotNull] RenvatraAnalytics analytics, [NotNull] IUIFactory uiFactory, [NotNull] IEventBusService eventBus)
            : base(FeatureIcon.Gifts, analytics)
        {
            _uiFactory = uiFactory;
            _eventBus = eventBus;
        }

        protected override void OnInitialize()
        {
            _subscription = _eventBus.Subscribe<InboxIconViewModel>("Inbox", "InboxIconModelUpdated", OnIconModelUpdate);
        }

        protected override async void OnStart()
        {
            var view = await _uiFactory.CreateAndInitializeAsync<InboxIconView>();
            _view = view;
            // A null view, or a controller no longer alive after the await, ends start-up without
            // dispatching availability, and whatever view was made is disposed.
            if (_view == null || !IsControllerAlive)
            {
                _view.DisposeIfNotNull();
                return;
            }

            _view.GiftsButtonClicked += OnGiftsButtonClicked;
            // Announced after the click handler is attached; the cached model is then pushed so
            // the view shows the last known state at once.
            _eventBus.PublishSimple("SM.Arena", "InboxIconInitialized");
            UpdateIconView(_cachedModel);
            DispatchFeatureAvailable(this, _view.IconNode);
        }

        protected override void OnStop()
        {
            if (_view != null)
            {
                _view.GiftsButtonClicked -= OnGiftsButtonClicked;
            }
        }

        private void OnGiftsButtonClicked()
        {
            _eventBus.Publish("SM.PlayerProfile", "OpenPlayerProfile", PlayerProfilePageType.Gifts);
        }

        private void OnIconModelUpdate(InboxIconViewModel viewModel)
        {
            UpdateIconView(viewModel);
        }

        private void UpdateIconView(InboxIconViewModel viewModel)
        {
            Log.Info($"Update inbox icon, count {viewModel.GiftsCount}, isCashback {viewModel.IsCashback}, isPromocode {viewModel.IsPromocode}, isSpecial {viewModel.IsSpecial}");
            // Cached before the null check so that an update received before the view exists is
            // not lost.
            _cachedModel = viewModel;
            if (_view == null)
            {
                Log.Info("View hasn't been created yet, skipping update");
                return;
            }

            _view.SetGiftCount(_cachedModel.GiftsCount);
            _view.SetCashBackIndication(_cachedModel.IsCashback);
            _view.SetSpecialTag(_cachedModel.IsSpecial);
            _view.SetPromoCodeTag(_cachedModel.IsPromocode);
            _view.SetVideoAdTag(_cachedModel.IsVideoAd);
        }

        [Preserve]
        protected override void OnDispose()
        {
            if (_view != null)
            {
                _view.GiftsButtonClicked -= OnGiftsButtonClicked;
                _view.Dispose();
            }

            // The bus subscription lives until dispose, so updates keep being cached while the
            // controller is stopped.
            _subscription.DisposeIfNotNull();
        }
    }
}
