/*
 * Shows the about popup with the app version and a display link, routes each of its link buttons
 * to a browser page, and finishes once the popup's show task ends. OnInitialize has to run before
 * OnStart and OnDispose, because it creates the popup and subscribes the click handlers that those
 * later steps rely on. The site address is read from dynamic config once, at initialization. The
 * other link addresses are looked up on every click. The support link is built from a base address
 * plus query arguments drawn from the session, the device, the settings and the current culture.
 */
using System;
using System.Globalization;
using Core.Base;
using Core.Http;
using DynamicConfig;
using Evtero;
using SYDENOR.Common.Env;
using SYDENOR.Common.Utils;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Settings;

namespace BRITEVEX.Arena.Arena.About
{
    using SYDENOR.Common.Controllers.Infra;
    using SYDENOR.Common.UI;
    using BRITEVEX.Shared;

    internal class AboutPopupController : ControllerWithResultBase
    {
        private readonly UIFactory _uiFactory;
        private readonly IBrowser _browser;
        private readonly IDynamicConfig _dynamicConfig;
        private readonly IDeviceInfo _deviceInfo;
        private readonly GameSession _gameSession;
        private readonly AppSettings _appSettings;
        
        /// <summary>
        /// Created in OnInitialize; OnStart shows it and OnDispose disposes it.
        /// </summary>
        private AboutPopup _popup;
        /// <summary>
        /// Cached at initialization, so later config changes to this entry don't reach
        /// OnUrlClicked, unlike the other links, which are read on each click.
        /// </summary>
        private string _url;
        private string _appVer;

        public AboutPopupController(UIFactory uiFactory, IBrowser browser, IDynamicConfig dynamicConfig, IDeviceInfo deviceInfo,
                GameSession gameSession, AppSettings appSettings)
        {
            _uiFactory = uiFactory;
            _browser = browser;
            _dynamicConfig = dynamicConfig;
            _deviceInfo = deviceInfo;
            _gameSession = gameSession;
            _appSettings = appSettings;
        }

        protected override void OnInitialize()
        {
            var urlDisplay = _dynamicConfig.Get<string>("links:telrania_site_display");
            _url = _dynamicConfig.Get<string>("links:telrania_site");
            _appVer = _deviceInfo.ApplicationVersion;

            // The popup gets the TRS flag once here, while OnRewardsTermsClicked reads the same
            // session flag again at click time.
            _popup = _uiFactory.CreateAndInitialize<AboutPopup>()
                .WithData(_appVer, urlDisplay)
                .WithTrs(_gameSession.IsTrsEnabled);

            _popup.PrivacyPolicyClicked += OnPrivacyPolicyClicked;
            _popup.RewardsTermsClicked += OnRewardsTermsClicked;
            _popup.SupportClicked += OnSupportClicked;
            _popup.TermsOfServiceClicked += OnTermsOfServiceClicked;
            _popup.UrlClicked += OnUrlClicked;
        }

        protected override async void OnStart()
        {
            // The show task is tied to StopToken; when it ends the controller completes with
            // Unit.Nothing, so its result only signals that the popup is done and carries no data.
            await ViewContext.Show(_popup, StopToken);
            Complete(Unit.Nothing);
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
            _popup.Dispose();
        }

        private void OnUrlClicked()
        {
            _browser.BrowseUri(_url);
        }

        private void OnTermsOfServiceClicked()
        {
            _browser.BrowseUri(_dynamicConfig.Get<string>("links:terms_of_service"));
        }

        private void OnSupportClicked()
        {
            _browser.BrowseUri(CreateSupportUrl(_dynamicConfig.Get<string>("stage_data:customer_support")));
        }

        private void OnRewardsTermsClicked()
        {
            // The TRS flag picks which terms page opens; both addresses come from dynamic config.
            if (_gameSession.IsTrsEnabled)
            {
                _browser.BrowseUri(_dynamicConfig.Get<string>("links:trs_terms"));
            }
            else
            {
                _browser.BrowseUri(_dynamicConfig.Get<string>("links:rewards_terms"));
            }
        }

        private void OnPrivacyPolicyClicked()
        {
            _browser.BrowseUri(_dynamicConfig.Get<string>("links:privacy_policy"));
        }

        private string CreateSupportUrl(string baseUrl)
        {
            // Full login mode counts as social-network mode, which decides three things below:
            // whether the name and sn_id arguments are added, the app_mode value, and which client
            // type id is sent.
            var socialNetworkMode = _gameSession.LoginMode == LoginMode.FullMode;
            var profile = _gameSession.SocialNetworkProfile;
            var uriBuilder = new UriQueryBuilder(baseUrl, false);
            uriBuilder.AppendArgument("game_id", 2);
            uriBuilder.AppendArgument("platform_id", (int) _deviceInfo.ServerPlatformType);
            // The name and sn_id are added only in social-network mode with a profile present. In
            // any other login mode the query carries app_mode=sa and the standalone client type,
            // with no name or sn_id.
            if (socialNetworkMode && profile != null)
            {
                uriBuilder.AppendArgument("name", profile.FirstName + " " + profile.LastName);
                uriBuilder.AppendArgument("sn_id", profile.Id);
            }
            if (_deviceInfo.PlatformType == PlatformType.Ios)
            {
                uriBuilder.AppendArgument("mac_address", null);
                uriBuilder.AppendArgument("id_for_vendor", null);
                uriBuilder.AppendArgument("o_uid", null);
            }
            uriBuilder.AppendArgument("guid", _appSettings.Guid.Value);
            uriBuilder.AppendArgument("app_mode", socialNetworkMode ? "sn" : "sa");
            uriBuilder.AppendArgument("lang", "en"); 
            uriBuilder.AppendArgument("user_id", _gameSession.Session.UserId);
            uriBuilder.AppendArgument("session_id", _gameSession.Session.SessionId);
            uriBuilder.AppendArgument("os_version", _deviceInfo.OsVersion);
            uriBuilder.AppendArgument("platform_name", _deviceInfo.ServerPlatformName);
            uriBuilder.AppendArgument("device_model", _deviceInfo.DeviceName);
            uriBuilder.AppendArgument("app_version", _deviceInfo.ApplicationVersion);
            uriBuilder.AppendArgument("client_type_id", (int) (socialNetworkMode
                ? _deviceInfo.SocialNetworkClientType
                : _deviceInfo.StandaloneClientType));
            uriBuilder.AppendArgument("country", CultureInfo.CurrentCulture.GetTwoLetterCountryName());
            // The time is local, not UTC, formatted as year-month-day, an underscore, then the
            // 24-hour hour and minute.
            uriBuilder.AppendArgument("send_time", DateTime.Now.ToString("yyyy-MM-dd_HH:mm"));

            // The enum's name is sent in lower case rather than its numeric value.
            uriBuilder.AppendArgument("device_type", _deviceInfo.HardwareDeviceType.ToString().ToLowerInvariant());
            uriBuilder.AppendArgument("udid", _deviceInfo.DeviceUniqueIdentifier);
            return uriBuilder.ToString();
        }
    }
}
