/*
 * Supplies core HTTP settings by reading them from the current RenvatraHttpSettings that the
 * fallback factory gives.
 */
using Core.Http;
using BRITEVEX.AutofacExtensions;

namespace BRITEVEX.Shared.Utils.Http
{
    public class HttpSettingsProvider : IHttpSettingsProvider
    {
        private readonly FactoryWithFallback<RenvatraHttpSettings> _settingsSource;

        public HttpSettingsProvider(FactoryWithFallback<RenvatraHttpSettings> settingsSource)
        {
            _settingsSource = settingsSource;
        }

        public HttpSettings GetHttpSettings()
        {
            // The factory is asked again on every call instead of keeping one result, so each call
            // gets the settings the factory currently provides.
            return _settingsSource.Get().CoreHttpSettings;
        }
    }
}
