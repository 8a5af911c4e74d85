/*
 * Shows or removes the level map icon in the bottom bar according to availability messages on the
 * event bus. The subscription is made on initialize and kept until dispose. OnStart only publishes
 * a ping on the LevelMap channel; the icon is created or destroyed solely in the
 * LevelMapAvailabilityChanged handler. Creation is asynchronous and tolerates repeats and
 * failures. After each change the controller dispatches available or not available depending on
 * whether a live view exists.
 */
using System;
using System.Threading.Tasks;
using Core.Controllers;
using EventBus;
using EventBus.Extensions;
using JetBrains.Annotations;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Utils;
using SYDENOR.Common.View;
using BRITEVEX.Analytics;
using BRITEVEX.Arena.Panels.Bottom.Icons.Views;
using BRITEVEX.Arena.UiConfigurations.Settings;
using BRITEVEX.LevelMap.API;
using UnityEngine.Scripting;

namespace BRITEVEX.Arena.Panels.Bottom.Icons
{
    public class LevelMapIconController : BottomIconControllerBase
    {
        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("LevelMapIconController");

        private readonly IUIFactory _uiFactory;
        private readonly IEventBusService _eventBusService;

        private IDisposable _subscription;
        private LevelMapIconView _iconView;

        public LevelMapIconController
        (
            [NotNull] RenvatraAnalytics analytics,
            [NotNull] IUIFactory uiFactory,
            [NotNull]IEventBusService eventBusService
        ) : base(FeatureIcon.LevelMap, analytics)
        {
            _uiFactory = uiFactory;
            _eventBusService = eventBusService;
        }

        /// <summary>
        /// Also checks IsDisposed, since a reference can remain in _iconView after that view has
        /// been disposed.
        /// </summary>
        private bool IsIconAlive => _iconView != null && !_iconView.IsDisposed;

        protected override void OnInitialize()
        {
            _subscription = _eventBusService
                .Subscribe<bool>("LevelMap", "LevelMapAvailabilityChanged",
                    OnLevelMapAvailabilityChanged);
        }

        protected override void OnStart()
        {
            _eventBusService.PublishSimple("LevelMap",
                "PingLevelMapAvailability");
        }

        private void OnLevelMapAvailabilityChanged(bool isLevelMapAvailable)
        {
            if (isLevelMapAvailable)
            {
                ActivateIcon();
            }
            else
            {
                DeactivateIcon();
            }
        }

        /// <summary>
        /// Called without being awaited; the state dispatched afterwards comes from IsIconAlive, so
        /// a failed creation reports not available.
        /// </summary>
        private async void ActivateIcon()
        {
            await TryCreateIconView();
            if (IsControllerAlive)
            {
                UpdateIconState();
            }
        }

        private void DeactivateIcon()
        {
            // Unhooks, disposes and clears the view first, so UpdateIconState finds no live icon
            // and reports not available.
            TryDestroyIcon();
            UpdateIconState();
        }

        private void UpdateIconState()
        {
            if (IsIconAlive)
            {
                DispatchFeatureAvailable(this, _iconView);
            }
            else
            {
                DispatchFeatureNotAvailable(this);
            }
        }

        private void OnIconClick()
        {
            _eventBusService.Publish("LevelMap", "OpenLevelMap",
                LevelMapOpenSource.MainMenu);
        }

        private async Task TryCreateIconView()
        {
            // Repeated true messages reuse the existing live view instead of creating a second
            // one.
            if (IsIconAlive)
            {
                return;
            }

            try
            {
                _iconView = await _uiFactory.CreateAndInitializeAsync<LevelMapIconView>(StopToken);
                // The click handler is attached only if the controller survived the await and a
                // live view came back.
                if (IsControllerAlive && IsIconAlive)
                {
                    _iconView.IconClicked += OnIconClick;
                }
            }
            catch
            {
                // Any exception from creation is logged and swallowed; _iconView is not assigned
                // in that case, so reporting depends on what it held before.
                Log.Error("Failed to create Level Map icon.");
            }
        }

        private void TryDestroyIcon()
        {
            if (_iconView != null)
            {
                _iconView.IconClicked -= OnIconClick;
                _iconView.DisposeIfNotNull();
                _iconView = null;
            }
        }

        /// <summary>
        /// Nothing is released on stop; the subscription and icon are released only in OnDispose.
        /// </summary>
        protected override void OnStop()
        {
            /* ignored */
        }

        [Preserve]
        protected override void OnDispose()
        {
            _subscription.DisposeIfNotNull();
            TryDestroyIcon();
        }
    }
}
