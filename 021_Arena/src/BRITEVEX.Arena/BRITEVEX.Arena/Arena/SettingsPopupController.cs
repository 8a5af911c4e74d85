/*
 * Runs a settings popup. It builds the view once, fills its panel from gamer, app and session
 * settings, and sends each panel event to a handler that logs an analytics path and then writes
 * the matching setting or opens a follow-up popup. Logout and social login do not act here: they
 * raise bubbling events for the parent controllers to handle. Start shows the popup until it
 * closes or the stop token fires, then completes with Unit.Nothing. Dispose releases the popup, so
 * OnInitialize has to run before start or dispose touch it.
 */
using System;
using Evtero;
using Evtero.Audio;
using SYDENOR.Common;
using SYDENOR.Common.Controllers.Infra;
using Core.Controllers.Infra.Events;
using SYDENOR.Common.Env;
using SYDENOR.Common.SocialNetwork;
using SYDENOR.Common.UI;
using BRITEVEX.Arena.Arena.Settings;
using BRITEVEX.Arena.Navigation;
using BRITEVEX.Shared;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Resources;
using BRITEVEX.Shared.Common.Settings;
using BRITEVEX.Shared.Common.Views;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Login;
using BRITEVEX.Shared.Machines.Views;
using BRITEVEX.Shared.Navigation.Events;
using BRITEVEX.Shared.Resources;
using BRITEVEX.Shared.Settings;
using BRITEVEX.Shared.Utils;

namespace BRITEVEX.Arena.Arena
{
    using Game = Evtero.Game;
    public class SettingsPopupController : ControllerWithResultBase
    {
        #region Fields
        private readonly Game _game;
        private readonly ControllerFactory _controllerFactory;
        private readonly GameSession _gameSession;
        private readonly UIFactory _uiFactory;
        private readonly GamerSettings _gamerSettings;
        private readonly AppSettings _appSettings;
        private readonly ITextCommunicator _textCommunicator;
        private readonly IOverlayFactory _overlayFactory;
        private readonly RenvatraAnalytics _analytics;
        private readonly RootEventAggregator _eventAggregator;

        /// <summary>
        /// Null until OnInitialize creates it; then shown by OnStart and disposed by OnDispose.
        /// </summary>
        private SettingsPopup _popup;

        #endregion



        #region .ctor

        public SettingsPopupController(Game game, ControllerFactory controllerFactory, GameSession gameSession, UIFactory uiFactory, GamerSettings gamerSettings, AppSettings appSettings, ITextCommunicator textCommunicator, IOverlayFactory overlayFactory, RenvatraAnalytics analytics, RootEventAggregator eventAggregator)
        {
            _game = game;
            _controllerFactory = controllerFactory;
            _gameSession = gameSession;
            _uiFactory = uiFactory;
            _textCommunicator = textCommunicator;
            _overlayFactory = overlayFactory;
            _analytics = analytics;
            _eventAggregator = eventAggregator;
            _gamerSettings = gamerSettings;
            _appSettings = appSettings;
        }
        #endregion

        #region Control Life Cycle

        protected override void OnInitialize()
        {
            _popup = _uiFactory.CreateAndInitialize<SettingsPopup>();

            var panel = _popup.Panel;
            // The panel is filled before the handlers are attached, so if SetData raises change
            // events, they do not reach the handlers or write settings back.
            SetPanelData();
            panel.ConnectToFacebookClicked += OnConnectToFacebookClicked;
            panel.LogoutClicked += OnLogoutClicked;
            panel.SoundSettingChanged += OnSoundSettingChanged;
            panel.NotificationSettingChanged += OnNotificationSettingChanged;
            panel.InviteByEmailClicked += OnInviteByEmailClicked;
            panel.InviteBySmsClicked += OnInviteBySmsClicked;
            panel.InviteByWhatsAppClicked += OnInviteByWhatsAppClicked;
            panel.RemoveInfoClicked += PanelOnRemoveInfoClicked;
            panel.ScreenLockSettingChanged += PanelOnScreenLockSettingChanged;
            panel.DeleteGamesAutomaticallyChanged += OnDeleteGamesAutomaticallyChanged;
            // When the app resumes, the panel data is read again, so values that changed in the
            // background are shown. The lambda takes the owner as a parameter instead of capturing
            // this, so the weak subscription does not keep the controller alive.
            _eventAggregator.AppResumed.WeakSubscribe(this, (o, v) => o.SetPanelData());

        }

        private void SetPanelData()
        {
            // The ten arguments are positional and mix persisted setting values, the social
            // profile, the communicator's send capabilities and a feature flag. Their order must
            // match SetData's parameters.
            _popup.Panel.SetData(_gamerSettings.SoundsEnabled.Value, 
                _appSettings.NotificationsEnabled.Value,
                _gameSession.SocialNetworkProfile,
                _textCommunicator.CanSendEmail,
                _textCommunicator.CanSendSms,
                _textCommunicator.CanSendWhatsApp, 
                _textCommunicator.IsWhatsAppSupported,
                _gamerSettings.ScreenLockDuringAutospin.Value, 
                _gamerSettings.DeleteGamesAutomaticallyEnabled.Value,
                _gameSession.IsFeatureEnabled(GameFeature.AutomaticGameRestore));
        }

        /// <summary>
        /// Async void because it is an event handler; the info popup returns Unit, so its result is
        /// ignored.
        /// </summary>
        private async void PanelOnRemoveInfoClicked()
        {
            await this.CreateAndShowPopup(_overlayFactory, () => CreateRemoveInfoPopup());
        }

        private SYDENOR.Common.UI.Popup<Unit> CreateRemoveInfoPopup()
        {
            return _uiFactory.CreateAndInitialize<RemoveGameInfoPopup>();
        }

        /// <summary>
        /// Sends the localized invite text first, then records the analytics path.
        /// </summary>
        private void OnInviteBySmsClicked()
        {
            _textCommunicator.SendSms(BRITEVEX.Shared.Resources.AppResources.Settings_InviteBySMS);
            _analytics.TrackUI("/settings/invite/sms");
        }

        private void OnInviteByEmailClicked()
        {
            _textCommunicator.SendEmail(BRITEVEX.Shared.Resources.AppResources.SendEmailText, BRITEVEX.Shared.Resources.AppResources.Settings_InviteByEmail);
            _analytics.TrackUI("/settings/invite/email");
        }
        
        private void OnInviteByWhatsAppClicked()
        {
            _textCommunicator.SendWhatsApp(BRITEVEX.Shared.Resources.AppResources.Settings_InviteByWhatsApp);
            _analytics.TrackUI("/settings/invite/whatsapp");
        }

        /// <summary>
        /// Records a path such as "/settings/notifications/off" when enabled is false. Turning
        /// notifications off stores false before the confirmation popup opens; that popup returns
        /// Unit, so closing it cannot undo the change.
        /// </summary>
        private async void OnNotificationSettingChanged(bool enabled)
        {
            _analytics.TrackUI("/settings/notifications/" + (enabled ? "on" : "off"));
            if (!enabled)
            {
                _appSettings.NotificationsEnabled.Value = false;
                await this.CreateAndShowPopup(_overlayFactory, CreateNotificationConfirmationPopup);

            }
            else
            {
                _appSettings.NotificationsEnabled.Value = true;
            }
        }

        private void OnSoundSettingChanged(bool enabled)
        {
            
            _analytics.TrackUI("/settings/sounds/" + (enabled ? "on" : "off"));
            // Volume is set to 1 or 0 so audio changes at once, and the setting is stored as well
            // so the choice is kept.
            _game.Platform.AudioDevice.MasteringVoice.Volume = enabled ? 1 : 0;
            _gamerSettings.SoundsEnabled.Value = enabled;
        }

        private void PanelOnScreenLockSettingChanged(bool enabled)
        {
            _analytics.TrackUI("/settings/screen-lock/" + (enabled ? "on" : "off"));
            _gamerSettings.ScreenLockDuringAutospin.Value = enabled;
        }
        
        private void OnDeleteGamesAutomaticallyChanged(bool enabled)
        {
            _analytics.TrackUI("/settings/delete-games-automatically/" + (enabled ? "on" : "off"));
            _gamerSettings.DeleteGamesAutomaticallyEnabled.Value = enabled;
        }

        /// <summary>
        /// A cancelled or incomplete popup counts the same as No. Only a completed Yes dispatches
        /// the logout event and logs "/settings/logout/yes/"; every other outcome logs
        /// "/settings/logout/no/".
        /// </summary>
        private async void OnLogoutClicked()
        {
            _analytics.TrackUI("/settings/logout/");

            var result = await this.CreateAndShowPopup(_overlayFactory, CreateLogoutConfirmationPopup);
            if (result.IsCompleted &&
                result.Result == YesNoPopupResult.Yes)
            {
                _analytics.TrackUI("/settings/logout/yes/");
                DispatchBubblingEvent(LogoutEvent.Default);
                // Returning here keeps the "no" path from also being logged after a confirmed
                // logout.
                return;
            }

            _analytics.TrackUI("/settings/logout/no/");
        }

        private async void OnConnectToFacebookClicked()
        {
            // The login controller receives the current session and user as a standalone account,
            // with source "settings".
            var loginResult = await this.CreateAndAddController<SocialNetworkLoginController, SocialNetworkUserInfo>(_controllerFactory, _overlayFactory, (socialNetworkLoginController) =>
            {
                socialNetworkLoginController.StandaloneAccountInfo = new AccountInfo(_gameSession.Session, _gameSession.UserInfo);
                socialNetworkLoginController.Source = "settings";
            });
            // A cancelled login or a null user info raises no LoginEvent and logs no analytics.
            if (loginResult.IsCompleted && loginResult.Result != null)
            {
                _analytics.TrackUI("/fconnect/from-settings/");

                DispatchBubblingEvent(new LoginEvent(loginResult.Result));

            }
        }



        /// <summary>
        /// Awaits the popup until it closes or StopToken fires, then completes the controller's
        /// result with Unit.Nothing.
        /// </summary>
        protected override async void OnStart()
        {
            _analytics.TrackUI("/settings/");
            await ViewContext.Show(_popup, StopToken);
            Complete(Unit.Nothing);
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
            // Throws if OnInitialize never ran, since _popup would still be null.
            _popup.Dispose();
        }

        #endregion

        /// <summary>
        /// Passed as a delegate so the popup is created only when CreateAndShowPopup needs it.
        /// </summary>
        private SYDENOR.Common.UI.Popup<Unit> CreateNotificationConfirmationPopup()
        {
            return _uiFactory.CreateAndInitialize<NotificationsConfirmationPopup>();
        }

        /// <summary>
        /// Its YesNoPopupResult is what OnLogoutClicked compares against Yes.
        /// </summary>
        private SYDENOR.Common.UI.Popup<YesNoPopupResult> CreateLogoutConfirmationPopup()
        {
            return _uiFactory.CreateAndInitialize<LogoutConfirmationPopup>();
        }
    }
}
