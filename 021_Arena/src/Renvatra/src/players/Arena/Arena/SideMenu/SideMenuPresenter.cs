/*
 * Controls the side menu. Initialize builds at most six buttons from the UI settings, has each
 * feature's resources checked to enable or disable its button, and hands the buttons and a fade
 * container to the view. A tap on the open button while the menu is closed opens it and then
 * installs a touch hook. While the menu is open, the open button, a menu item click or CloseMenu
 * call Cancel on that hook, and the actual close happens in OnTouch, subscribed to the hook's
 * Canceled event. SideMenuStateChanged fires true before the opening animation and false after the
 * closing one.
 */
using System;
using System.Linq;
using Autofac;
using Evtero.Scene.V3;
using ObjectiveProgress;
using SYDENOR.Common;
using SYDENOR.Common.Prefabs;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.EventStreaming.Common;
using BRITEVEX.Analytics.EventStreaming.Events;
using BRITEVEX.Arena.Panels.Bottom;
using BRITEVEX.Arena.UiConfigurations.Filters;
using BRITEVEX.Arena.UiConfigurations.Settings;
using BRITEVEX.Arena.windows;
using SM.Common.Windows.WindowsManager;
using BRITEVEX.CommonViews.Items;
using BRITEVEX.Contracts.Common;

namespace BRITEVEX.Arena.Arena.SideMenu
{
    public class SideMenuPresenter
    {
        public event Action<bool> SideMenuStateChanged = _ => { };
        public event Action<FeatureIcon> MenuItemClicked = _ => { };

        /// <summary>
        /// Icons past the sixth, after filtering and ordering, are dropped.
        /// </summary>
        private const int MaxElementInSideMenu = 6;
        
        private readonly ISideMenuView _view;
        private readonly ContainerNode _container;
        private readonly ISideMenuButtonsFactory _sideMenuButtonsFactory;
        private readonly IUiSettingsProvider _uiSettingsProvider;
        private readonly IFeatureIconResourceChecker _featureIconResourceChecker;
        private readonly RenvatraAnalytics _analytics;

        private ITouchHook _touchHook;

        /// <summary>
        /// This is an Autofac delegate factory: the caller supplies the three listed arguments, and
        /// the container resolves the remaining constructor parameters.
        /// </summary>
        public delegate SideMenuPresenter Factory(ISideMenuView view, ContainerNode container, TouchHook touchHook);

        public SideMenuPresenter(
            ISideMenuView view, 
            ContainerNode container, 
            ITouchHook touchHook, 
            ISideMenuButtonsFactory sideMenuButtonsFactory, 
            IUiSettingsProvider uiSettingsProvider,
            IFeatureIconResourceChecker featureIconResourceChecker,
            RenvatraAnalytics analytics)
        {
            _view = view;
            _container = container;
            _touchHook = touchHook;
            _sideMenuButtonsFactory = sideMenuButtonsFactory;
            _uiSettingsProvider = uiSettingsProvider;
            _featureIconResourceChecker = featureIconResourceChecker;
            _analytics = analytics;
        }

        /// <summary>
        /// The presenter is usable only when the side-menu settings differ from
        /// SideMenuSettings.Empty.
        /// </summary>
        public bool IsValid()
        {
            return _uiSettingsProvider.GetSideMenuSettings() != SideMenuSettings.Empty;
        }

        /// <summary>
        /// The order of steps matters. Buttons are checked before the view adds them, the fade
        /// container is set before any open, and view events are subscribed last.
        /// </summary>
        public void Initialize()
        {
            var sortedItems = GetSortedItems();
            var buttons = _sideMenuButtonsFactory.GetSideMenuButtons(sortedItems);
            CheckResourcesForFeatures(buttons);
            _view.SetMenuButtons(buttons);
            _view.SetFadeContainer(_container);
            _view.ShowSideMenuButton();
            _view.SideMenuClicked += OnSideMenuClicked;
            _view.SideMenuButtonClicked += OnSideMenuButtonClicked;
        }

        private IconItem[] GetSortedItems()
        {
            var allIconItems = _uiSettingsProvider.GetSideMenuSettings().SideMenu.Icons;
            var filter = new PositionFilter();
            // PositionFilter filters and orders the icons, and Take keeps at most six of them; for
            // example, nine passing icons become the first six, while three stay three.
            var filteredAndOrderedIconItems = filter.FilterIcons(allIconItems).Take(MaxElementInSideMenu);
            return filteredAndOrderedIconItems.ToArray();
        }

        private void CheckResourcesForFeatures(SideMenuButtonView[] buttons)
        {
            // The checker receives each button's enable and disable callbacks together with its
            // feature id.
            foreach (var button in buttons)
                _featureIconResourceChecker.Check(button.ButtonId, button.SetEnabledState, button.SetDisabledState);
        }

        private void OnSideMenuButtonClicked(FeatureIcon buttonId)
        {
            // The "D" format logs the enum as its decimal number. Passing true afterwards treats
            // the menu as open, so the click also closes it.
            _analytics.LogEvent(ES.SideMenuItemClickedEvent(buttonId.ToString("D")));
            MenuItemClicked(buttonId);
            OnSideMenuClicked(true);
        }

        /// <summary>
        /// This unsubscribes OnTouch and the SideMenuClicked handler, but SideMenuButtonClicked
        /// stays subscribed.
        /// </summary>
        public void Deinitialize()
        {
            _featureIconResourceChecker.Destroy();
            _touchHook.Canceled -= OnTouch;
            _view.SideMenuClicked -= OnSideMenuClicked;
        }

        /// <summary>
        /// The new hook is used by later opens and closes, and a handler already added to the
        /// previous hook stays on it.
        /// </summary>
        public void SetTouchHook(ITouchHook touchHook) => _touchHook = touchHook;

        public void HighlightArenaItem(FeatureIcon activeIcon)
        {
            _view.SetHighlightedButton(activeIcon);
        }
        
        /// <summary>
        /// SideMenuStateChanged(true) fires before the animation, but the touch hook is added only
        /// after the animation completes, so the hook is not in place while the menu is opening.
        /// </summary>
        private async void OpenSideMenu()
        {
            SideMenuStateChanged(true);
            await _view.OpenSideMenuAsync();
            AddTouchHook();
        }

        /// <summary>
        /// False is reported only after the closing animation completes.
        /// </summary>
        private async void CloseSideMenu()
        {
            await _view.CloseSideMenuAsync();
            SideMenuStateChanged(false);
        }

        private void AddTouchHook()
        {
            // The view's ignored nodes, the open button and the background, are passed as
            // exceptions to the cumulative hook.
            _touchHook.AddCumulative(ExclusivityState.WithException, _view.IgnoredObjectsForTouchHook);
            _touchHook.Canceled += OnTouch;
        }

        private void OnTouch()
        {
            // The handler unsubscribes first, so one cancellation closes the menu once and the
            // next open can subscribe again without a second handler.
            _touchHook.Canceled -= OnTouch;
            CloseSideMenu();
        }

        /// <summary>
        /// isMenuOpened is the view's state at tap time: true cancels the hook, which leads to the
        /// close, and false opens the menu.
        /// </summary>
        private void OnSideMenuClicked(bool isMenuOpened)
        {
            if (isMenuOpened)
            {
                _touchHook.Cancel();
                return;
            }
            
            OpenSideMenu();
        }

        /// <summary>
        /// Closing goes through the touch hook, the same path an outside touch takes.
        /// </summary>
        public void CloseMenu() => _touchHook.Cancel();
    }
}
