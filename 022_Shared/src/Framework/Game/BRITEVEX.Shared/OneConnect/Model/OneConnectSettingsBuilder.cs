/*
 * Assembles OneConnect settings from dynamic config values and the given language. The platform
 * name comes from the device info mapping on every Build.
 */
using DynamicConfig;
using OneConnect;
using SYDENOR.Common.Env;

namespace BRITEVEX.Shared.OneConnect.Model
{
    public class OneConnectSettingsBuilder
    {
        private readonly IDynamicConfig _config;
        private readonly IDeviceInfo _deviceInfo;
        private readonly string _language;

        public OneConnectSettingsBuilder(IDynamicConfig config, IDeviceInfo deviceInfo, string language)
        {
            _config = config;
            _deviceInfo = deviceInfo;
            _language = language;
        }

        public OneConnectSettings Build()
        {
            var baseUrl = _config.Get<string>("oneconnect:base_url");
            var refreshTokenUrl = _config.Get<string>("oneconnect:refresh_token_url");
            var clientId = _config.Get<string>("oneconnect:client_id");
            // For a device mapped to Undefined this is an empty string, which is passed into the
            // settings unchanged.
            var oneConnectPlatformName = OnePlatformUtilities.GetOnePlatformTypeName(_deviceInfo);

            return new OneConnectSettings(
                baseUrl: baseUrl,
                clientId: clientId,
                platformName: oneConnectPlatformName,
                refreshTokenUrl: refreshTokenUrl,
                language: _language);
        }
    }
}
