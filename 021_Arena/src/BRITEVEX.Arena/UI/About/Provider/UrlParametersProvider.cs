/*
 * Builds a URL by appending session, device, app and social-profile query arguments to a base URL.
 * ProvideUrl always adds the user and session ids first. When the NewURLParameters segment feature
 * is on, it stops there; otherwise it adds the full set and then the caller's extra parameters.
 */
using Core.Http;
using System;
using System.Collections.Generic;
using System.Globalization;
using JetBrains.Annotations;
using SYDENOR.Common.Env;
using SYDENOR.Common.Utils;
using BRITEVEX.Contracts.Session;
using BRITEVEX.Contracts.Settings;
using BRITEVEX.Contracts.SocialNetwork;
using SM.Segmentation.API;

namespace BRITEVEX.Arena.Arena.About.Provider
{
    public class UrlParametersProvider : IUrlParametersProvider
    {
        private readonly IDeviceInfo _deviceInfo;
        private readonly IGameSession _gameSession;
        private readonly ISocialNetworkProfileProvider _socialNetworkProfileProvider;
        private readonly IAppSettings _appSettings;
        private readonly IGlobalAppParams _globalAppParams;
        private readonly IFeatureProvider _featureProvider;
        private readonly ILoginModeProvider _loginModeProvider;
        private readonly IClientTypeProvider _clientTypeProvider;

        public UrlParametersProvider(IDeviceInfo deviceInfo, 
            IGameSession gameSession, 
            ISocialNetworkProfileProvider socialNetworkProfileProvider, 
            IAppSettings appSettings,
            IGlobalAppParams globalAppParams, 
            IFeatureProvider featureProvider,
            ILoginModeProvider loginModeProvider,
            IClientTypeProvider clientTypeProvider)

        {
            _deviceInfo = deviceInfo;
            _gameSession = gameSession;
            _socialNetworkProfileProvider = socialNetworkProfileProvider;
            _appSettings = appSettings;
            _globalAppParams = globalAppParams;
            _featureProvider = featureProvider;
            _loginModeProvider = loginModeProvider;
            _clientTypeProvider = clientTypeProvider;
        }

        /// <summary>
        /// Arguments go in a fixed order: user_id and session_id, then game and platform ids, then
        /// profile fields, then Android-only fields, then device and app details, and the caller's
        /// extras last.
        /// </summary>
        public string ProvideUrl(string baseUrl, Dictionary<string, string> additionalParameters = null)
        {
            // The builder is disposed when the block exits, including on the early return, so
            // ToString is called inside it.
            using (var queryBuilder = new UriQueryBuilder(baseUrl))
            {
                queryBuilder.AppendArgument("user_id", _gameSession.UserId);
                queryBuilder.AppendArgument("session_id", _gameSession.SessionId);

                // With the feature enabled, the URL carries only user_id and session_id, and
                // additionalParameters are ignored.
                if (_featureProvider.IsSegmentIdEnabled(GameFeature.NewURLParameters))
                {
                    return queryBuilder.ToString();
                }

                // The login mode is read once and used both to gate the profile fields and to pick
                // app_mode below.
                var facebookProfileIsInitialized = _loginModeProvider.Current.HasSocialProfile;
                var socialNetworkUser = _socialNetworkProfileProvider.NetworkProfile;
                
                queryBuilder.AppendArgument("game_id", _globalAppParams.GameId);
                queryBuilder.AppendArgument("platform_id", (int)_deviceInfo.ServerPlatformType);
                
                // Profile fields need both a social login mode and a loaded profile; if either is
                // missing, name, sn_id and email are left out.
                if (facebookProfileIsInitialized && socialNetworkUser != null)
                {
                    queryBuilder.AppendArgument("name", socialNetworkUser.FirstName + " " + socialNetworkUser.LastName);
                    queryBuilder.AppendArgument("sn_id", socialNetworkUser.Id);
                    AppendIfNotNull(queryBuilder, "email", socialNetworkUser.Email);
                }

                // These three arguments are added with null values, and only on Android; how a
                // null value appears in the query is up to UriQueryBuilder.
                if (_deviceInfo.PlatformType == PlatformType.Android)
                {
                    queryBuilder.AppendArgument("mac_address", null);
                    queryBuilder.AppendArgument("id_for_vendor", null);
                    queryBuilder.AppendArgument("o_uid", null);
                }
                
                queryBuilder.AppendArgument("guid", _appSettings.Guid.Value);
                // This is sn when the login mode has a social profile and sa otherwise, whether or
                // not the profile itself was loaded.
                queryBuilder.AppendArgument("app_mode",  facebookProfileIsInitialized ? "sn" : "sa");
                queryBuilder.AppendArgument("lang", _globalAppParams.MainLanguage); 
                queryBuilder.AppendArgument("os_version", _deviceInfo.OsVersion);
                queryBuilder.AppendArgument("platform_name", _deviceInfo.ServerPlatformName);
                queryBuilder.AppendArgument("device_model", _deviceInfo.DeviceName);
                queryBuilder.AppendArgument("app_version", _deviceInfo.ApplicationVersion);
                queryBuilder.AppendArgument("client_type_id", (int)_clientTypeProvider.Current);
                queryBuilder.AppendArgument("country", CultureInfo.CurrentCulture.GetTwoLetterCountryName());
                // Local time rather than UTC, to the minute, with the date and the 24-hour time
                // joined by an underscore.
                queryBuilder.AppendArgument("send_time", DateTime.Now.ToString("yyyy-MM-dd_HH:mm"));
                // The enum name is lower-cased with the invariant culture, so the value does not
                // change with the user's locale.
                queryBuilder.AppendArgument("device_type", _deviceInfo.HardwareDeviceType.ToString().ToLowerInvariant());
                queryBuilder.AppendArgument("udid", _deviceInfo.DeviceUniqueIdentifier);

                // Extras come after every fixed argument, in the dictionary's enumeration order.
                AppendAdditionalParameters(additionalParameters, queryBuilder);

                return queryBuilder.ToString();
            }
        }

        /// <summary>
        /// It also skips empty strings, because it tests IsNullOrEmpty.
        /// </summary>
        private void AppendIfNotNull(UriQueryBuilder queryBuilder, string name, string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                queryBuilder.AppendArgument(name, value);
            }
        }

        /// <summary>
        /// A null dictionary adds nothing, and any entry with a null key or value is skipped; the
        /// rest are appended as given.
        /// </summary>
        private void AppendAdditionalParameters(Dictionary<string, string> additionalParameters, UriQueryBuilder queryBuilder)
        {
            if (additionalParameters != null)
            {
                foreach (var additionalParameter in additionalParameters)
                {
                    if (additionalParameter.Key != null && additionalParameter.Value != null)
                    {
                        queryBuilder.AppendArgument(additionalParameter.Key, additionalParameter.Value);
                    }
                }
            }
        }
    }
}
