/*
 * Handles an event bus command carrying a view context by opening the customer support page in a
 * browser. ProcessCommand awaits OpenSupport. OpenSupport may first upload recent logs behind an
 * overlay to get a log id. It then reads the base address from the dynamic config key
 * "stage_data:customer_support" and passes it, with the log id, to CreateSupportUrl.
 * CreateSupportUrl appends session, profile, device and app values as query arguments and returns
 * the string handed to IBrowser.BrowseUri. Every collaborator comes in through the constructor and
 * is only read afterwards.
 */
using System.Globalization;
using System.Threading.Tasks;
using EventBus;
using EventBus.Extensions.Commands;
using SYDENOR.Common.Env;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Utils;
using SYDENOR.Common.View;
using SYDENOR.Common.UI;
using Core.Http;
using DynamicConfig;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Contracts.Session;
using SM.Segmentation.API;
using BRITEVEX.Contracts.Settings;
using BRITEVEX.Contracts.SocialNetwork;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Dev.Logging;
using XLog;

namespace BRITEVEX.Arena.Arena.About
{
    public class OpenContactSupportCommand : EventBusCommand<IViewContext>
    {
        private static readonly Logger Log = LogManager.Default.GetLogger<OpenContactSupportCommand>();

        private readonly LogSettings _logSettings;
        private readonly IOverlayFactory _overlayFactory;
        private readonly RenvatraLogSender _logSender;
        private readonly UIFactory _uiFactory;
        private readonly IBrowser _browser;
        private readonly IDynamicConfig _dynamicConfig;
        private readonly IDeviceInfo _deviceInfo;
        private readonly GameSession _gameSession;
        private readonly ISocialNetworkProfileProvider _socialNetworkProfileProvider;
        private readonly IAppSettings _appSettings;
        private readonly IGlobalAppParams _globalAppParams;
        private readonly IFeatureProvider _featureProvider;
        private readonly ILoginModeProvider _loginModeProvider;
        private readonly IClientTypeProvider _clientTypeProvider;

        /// <summary>
        /// Stores the collaborators in fields; responseWithTopic and busService go to the
        /// EventBusCommand base.
        /// </summary>
        public OpenContactSupportCommand(
            ResponseWithTopic responseWithTopic,
            IEventBusService busService,
            ControllerFactory controllerFactory,
            IOverlayFactory overlayFactory,
            LogSettings logSettings,
            ILoginModeProvider loginModeProvider,
            RenvatraLogSender logSender,
            UIFactory uiFactory,
            IBrowser browser,
            IDynamicConfig dynamicConfig,
            IDeviceInfo deviceInfo,
            GameSession gameSession,
            ISocialNetworkProfileProvider socialNetworkProfileProvider,
            IAppSettings appSettings,
            IGlobalAppParams globalAppParams,
            IFeatureProvider featureProvider,
            IClientTypeProvider clientTypeProvider)
            : base(responseWithTopic, busService)
        {
            _logSettings = logSettings;
            _loginModeProvider = loginModeProvider;
            _logSender = logSender;
            _uiFactory = uiFactory;
            _browser = browser;
            _dynamicConfig = dynamicConfig;
            _deviceInfo = deviceInfo;
            _gameSession = gameSession;
            _socialNetworkProfileProvider = socialNetworkProfileProvider;
            _appSettings = appSettings;
            _globalAppParams = globalAppParams;
            _featureProvider = featureProvider;
            _clientTypeProvider = clientTypeProvider;
            _overlayFactory = overlayFactory;
        }

        /// <summary>
        /// Entry point the EventBusCommand base calls with the command's view context; it completes
        /// once BrowseUri has been called.
        /// </summary>
        protected override async Task ProcessCommand(IViewContext viewContext)
        {
            await OpenSupport(viewContext);
        }

        private async Task OpenSupport(IViewContext viewContext)
        {
            // Stays null unless the log upload below runs, and CreateSupportUrl then leaves out
            // log_id.
            string logId = null;

            // Both the LogSettings flag and the TicketLap feature check must be true; otherwise no
            // logs are sent and no overlay is shown.
            if (_logSettings.SendLogIdToSupport && _featureProvider.IsSegmentIdEnabled(GameFeature.TicketLap))
            {
                // The overlay for viewContext stays up for the whole awaited upload and is
                // disposed when the using block exits, also if SendLastLogs throws.
                using (_overlayFactory.Show(viewContext))
                {
                    // The timeout from LogSettings bounds the wait, and the string SendLastLogs
                    // returns becomes the log id.
                    logId = await _logSender.SendLastLogs(_logSettings.SendLogIdToSupportTimeout);
                }
            }

            // Read on every call, so a changed config value applies the next time support is
            // opened.
            var baseUrl = _dynamicConfig.Get<string>("stage_data:customer_support");
            var supportUrl = CreateSupportUrl(baseUrl, logId);

            _browser.BrowseUri(supportUrl);
        }

        private string CreateSupportUrl(string baseUrl, string logId)
        {
            // Both return paths leave this using block, so the builder is disposed only after
            // ToString has produced the result.
            using (var builder = new UriQueryBuilder(baseUrl))
            {
                // Основной параметр, который мы обязательно должны отправить.
                builder.AppendArgument("user_id", _gameSession.Session.UserId);
                // user_id and session_id are appended on every path, before the early return
                // below.
                builder.AppendArgument("session_id", _gameSession.Session.SessionId);

                // log_id is appended only when logId holds non-whitespace text; a null or blank
                // value leaves the argument out.
                builder.AppendArgumentIf(logId != null && !string.IsNullOrWhiteSpace(logId), "log_id", logId);

                // When the DynamicAssetsIOS feature check is true, the URL stops here with
                // user_id, session_id and at most log_id.
                if (_featureProvider.IsSegmentIdEnabled(GameFeature.DynamicAssetsIOS))
                {
                    // Тут мы отсылаем только минимум информации.
                    return builder.ToString();
                }

                // Дополнительные параметры.
                var hasSocialNetwork = _loginModeProvider.Current.HasSocialProfile;
                // Read once; the social block below needs this profile to be non-null and the
                // login mode to report a social profile.
                var socialProfile = _socialNetworkProfileProvider.NetworkProfile;

                builder.AppendArgument("game_id", _globalAppParams.GameId);
                // The enum is cast to int, so its numeric value is sent, not its name.
                builder.AppendArgument("platform_id", (int) _deviceInfo.ServerPlatformType);

                // Информация про авторизацию в соц. сети.
                if (hasSocialNetwork && socialProfile != null)
                {
                    // The first and last names are joined by a single space, so an empty last name
                    // leaves a trailing space.
                    builder.AppendArgument("name", socialProfile.FirstName + " " + socialProfile.LastName);
                    builder.AppendArgument("sn_id", socialProfile.Id);
                    builder.AppendArgument("email", socialProfile.Email);
                }

                // Информация об устройстве.
                if (_deviceInfo.PlatformType == PlatformType.PC)
                {
                    builder.AppendArgument("mac_address", null);
                    builder.AppendArgument("id_for_vendor", null);
                    builder.AppendArgument("o_uid", null);
                }

                builder.AppendArgument("guid", _appSettings.Guid.Value);
                // app_mode is "sn" when the login mode has a social profile and "sa" otherwise,
                // whether or not the profile object was found.
                builder.AppendArgument("app_mode", hasSocialNetwork ? "sn" : "sa");
                builder.AppendArgument("lang", _globalAppParams.MainLanguage);
                builder.AppendArgument("os_version", _deviceInfo.OsVersion);
                builder.AppendArgument("platform_name", _deviceInfo.ServerPlatformName);
                builder.AppendArgument("device_model", _deviceInfo.DeviceName);
                builder.AppendArgument("app_version", _deviceInfo.ApplicationVersion);
                builder.AppendArgument("client_type_id", (int)_clientTypeProvider.Current);

                // The country comes from the current thread culture through
                // GetTwoLetterCountryName, not from the device.
                builder.AppendArgument("country", CultureInfo.CurrentCulture.GetTwoLetterCountryName());
                // Local clock time: four-digit year, month and day joined by hyphens, then an
                // underscore, then 24-hour hours and minutes, with no seconds.
                builder.AppendArgument("send_time", System.DateTime.Now.ToString("yyyy-MM-dd_HH:mm"));

                // The enum name is lowercased with the invariant culture, so the value does not
                // change with the user's locale.
                builder.AppendArgument("device_type", _deviceInfo.HardwareDeviceType.ToString().ToLowerInvariant());
                builder.AppendArgument("udid", _deviceInfo.DeviceUniqueIdentifier);

                return builder.ToString();
            }
        }
    }
}
