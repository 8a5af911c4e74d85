// Stand-in for the OneConnect SDK's settings (part of the OneConnect account SDK stand-in): the service address, the
// app's client id, the platform and language the SDK's pages are opened for, as the app builds them from its config
// (OneConnectSettingsBuilder). No OneConnect service is reachable here; the settings are only kept.
using System;

namespace OneConnect
{
    public interface IOneConnectSettings
    {
        string BaseUrl { get; }
        string ClientId { get; }
        string PlatformName { get; }
        string RefreshTokenUrl { get; }
        string Language { get; }
    }

    public class OneConnectSettings : IOneConnectSettings
    {
        public OneConnectSettings(string baseUrl, string clientId, string platformName, string refreshTokenUrl, string language)
        {
            BaseUrl = baseUrl;
            ClientId = clientId;
            PlatformName = platformName ?? throw new ArgumentNullException(nameof(platformName));
            RefreshTokenUrl = refreshTokenUrl;
            Language = language;
        }

        public string BaseUrl { get; }
        public string ClientId { get; }
        public string PlatformName { get; }
        public string RefreshTokenUrl { get; }
        public string Language { get; }

        public override string ToString()
        {
            return "OneConnect " + BaseUrl + " (client " + ClientId + ", " + PlatformName + ", " + Language + ")";
        }
    }
}
