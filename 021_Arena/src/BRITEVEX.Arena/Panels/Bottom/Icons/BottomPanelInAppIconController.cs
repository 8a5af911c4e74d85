/*
 * Shows an in-app message as a bottom-panel icon at one fixed position: it picks the repository's
 * bottom-panel message whose group matches that position, loads the message image into a web image
 * node inside the icon view, and reports the feature available only once that image has loaded.
 * Repository updates swap the cached message and reload, while each image load result logs an
 * impression event and enables or hides the icon. A click runs the first user action that accepts
 * the message. OnInitialize must precede OnStart, which starts the first load and registers the
 * bottom-panel message type with the expiration monitor until OnStop.
 */
using System.Collections.Generic;
using System.Linq;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Network;
using SYDENOR.Common.Threading;
using SYDENOR.Common.UI.Controls.V3;
using SYDENOR.Common.View;
using BRITEVEX.Analytics;
using BRITEVEX.Arena.Panels.Bottom.Icons.Views;
using BRITEVEX.Arena.UiConfigurations.Settings;
using BRITEVEX.InApp.API.Analytics;
using BRITEVEX.InApp.API.Common;
using BRITEVEX.InApp.API.Model;
using BRITEVEX.InApp.API.UserMessages;
using BRITEVEX.Shared.UserMessages;
using System.Threading.Tasks;
using BRITEVEX.Contracts.Settings;
using Evtero;
using Evtero.Ext;
using XLog;

#pragma warning disable 618

namespace BRITEVEX.Arena.Panels.Bottom.Icons
{
    using Game = Evtero.Game;
    public class BottomPanelInAppIconController : BottomIconControllerBase
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(BottomPanelInAppIconController));

        private readonly int                                _iconPosition;
        private readonly IUserMessagesRepository            _userMessages;
        private readonly Game                               _game;
        private readonly WebImageLoader                     _imageLoader;
        private readonly IEnumerable<IUserAction>           _userActions;
        private readonly InAppExpirationMonitor             _inAppExpirationMonitor;
        private readonly UIFactory                          _uiFactory;
        private readonly RenvatraAnalytics                _analytics;
        private readonly IAppSettings                       _appSettings;
        private          UserMessageModel                   _inAppIconModel;
        private          InnAppIconView                     _iconView;
        private          WebImageNode                       _iconImage;

        /// <summary>
        /// Takes the first bottom-panel message whose Data.Group equals the icon position, e.g.
        /// position 1 picks the first message with group 1; with no match it yields the Empty
        /// model, which CheckActiveInapp treats as nothing to show.
        /// </summary>
        private UserMessageModel ActiveBottomPanelInApp => 
            _userMessages.BottomPanelIcon.FirstOrDefault(m => m.Data.Group == _iconPosition) 
            ?? UserMessageModel.Empty;

        public BottomPanelInAppIconController(int                              iconPosition,
                                              IUserMessagesRepository          userMessagesRepository,
                                              Game                             game,
                                              WebImageLoader                   imageLoader,
                                              IEnumerable<IUserAction>         userActions,
                                              InAppExpirationMonitor           inAppExpirationMonitor,
                                              UIFactory                        uiFactory,
                                              RenvatraAnalytics              analytics,
                                              IAppSettings                     appSettings
            ) : base(FeatureIcon.BottomPanelInApp, analytics)
        {
            _iconPosition = iconPosition;
            _userMessages = userMessagesRepository;
            _game         = game;
            _imageLoader  = imageLoader;
            _userActions = userActions;
            _inAppExpirationMonitor = inAppExpirationMonitor;
            _uiFactory = uiFactory;
            _analytics = analytics;
            _appSettings = appSettings;
            _inAppIconModel = UserMessageModel.Empty;
        }

        protected override void OnInitialize()
        {
            _iconImage = new WebImageNode(_game, _imageLoader, true) {SuppressEarlyClean = true};
            _iconImage.Loaded += OnInAppImageLoaded;
            _iconView = _uiFactory.CreateAndInitialize<InnAppIconView>();
            // The button stays disabled until an image load succeeds, so a blank icon can't be
            // clicked.
            _iconView.DeactivateButton();
            _iconView.IconClicked += OnIconClick;
            _iconView.SetContent(_iconImage);
            
            // The model is cached before subscribing, so the first update is compared against the
            // current message rather than Empty.
            _inAppIconModel = ActiveBottomPanelInApp;
            _userMessages.UserMessagesUpdated += OnUserMessageUpdated;
        }

        private void OnInAppImageLoaded(bool isLoaded)
        {
            // Both branches log an impression event on the bottom_panel_icon funnel for the cached
            // model; the fail event also carries the last connected network type.
            if (isLoaded)
            {
                _analytics.LogEvent(
                    _analytics
                       .CreateEventBuilder(InAppEvents.InAppImpressionSuccessEvent(_inAppIconModel))
                       .ApplyFunnel("bottom_panel_icon")
                       .Build()
                );
            }
            else
            {
                _analytics.LogEvent(
                    _analytics
                       .CreateEventBuilder(InAppEvents.InAppImpressionFailEvent(_inAppIconModel, _appSettings.LastConnectedNetworkStatus.Type))
                       .ApplyFunnel("bottom_panel_icon")
                       .Build()
                );
            }

            DispatchAvailability(isLoaded);
        }

        private void OnUserMessageUpdated(IUserMessagesRepository repository)
        {
            // Reloads only when the active message differs from the cached one, so updates that
            // leave the matching message unchanged don't restart the download or toggle the icon.
            if (_inAppIconModel != ActiveBottomPanelInApp)
            {
                _inAppIconModel = ActiveBottomPanelInApp;
                CheckActiveInapp();
            }
        }

        protected override void OnStart()
        {
            CheckActiveInapp();
            _inAppExpirationMonitor.AddMessagesTypes(MessageType.BottomPanelIcon);
        }

        private void CheckActiveInapp()
        {
            // With no matching message the pending download is cancelled and the feature is
            // reported unavailable; nothing else is shown.
            if (_inAppIconModel == UserMessageModel.Empty)
            {
                _iconImage.CancelCurrentDownload();
                DispatchAvailability(false);
                return;
            }

            // The button is disabled before the new URL is assigned; availability is decided later
            // in OnInAppImageLoaded when this image's load result arrives.
            _iconView.DeactivateButton();
            _iconImage.Url = _inAppIconModel.Url;
        }

        private void DispatchAvailability(bool isLoaded)
        {
            if (isLoaded)
            {
                _iconView.ActivateButton();
                DispatchFeatureAvailable(this, _iconView);
            }
            else
            {
                DispatchFeatureNotAvailable(this);
            }
        }

        /// <summary>
        /// The button is disabled for the whole action so repeated clicks don't start it again, and
        /// is re-enabled only if the controller is still alive after the await, since it may have
        /// been disposed meanwhile.
        /// </summary>
        protected override async void DoIconAction()
        {
            _iconView.DeactivateButton();
            await ExecuteMessageAction(_inAppIconModel);
            if (IsControllerAlive)
            {
                _iconView.ActivateButton();
            }
        }

        private async Task ExecuteMessageAction(UserMessageModel msg)
        {
            Log.Info(LogCategory.Feature, $"Execute Bottom panel InApp action {msg.Data.Action}");
            
            // Only the first executor whose CanExecute accepts the message runs, after a click
            // event is logged; if none accepts it, nothing is logged or executed.
            foreach (var actionExecutor in _userActions.Where(actionExecutor => actionExecutor.CanExecute(msg)))
            {
                _analytics.LogEvent(
                    _analytics
                        .CreateEventBuilder(InAppEvents.InAppUserActionEvent(msg, UserActionType.Click))
                        .ApplyFunnel("bottom_panel_icon")
                        .Build()
                );

                await actionExecutor.Execute(this, msg, ActionSource.BottomPanelIcon);
                break;
            }
        }

        protected override void OnStop()
        {
            _inAppExpirationMonitor.RemoveMessagesTypes(MessageType.BottomPanelIcon);
        }
        protected override void OnDispose()
        {
            // Handlers are detached first, then the image node is cleared from the view before
            // both are disposed.
            _userMessages.UserMessagesUpdated -= OnUserMessageUpdated;
            _iconImage.Loaded -= OnInAppImageLoaded;
            _iconView.IconClicked -= OnIconClick;

            _iconView.ClearContent();

            _iconImage.DisposeIfNotNull();
            _iconView.DisposeIfNotNull();
        }
    }
}
