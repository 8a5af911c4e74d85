/*
 * Opens the responsible-gaming page. Execute reads the link from dynamic config under
 * links:responsible_gaming, passes it to the URL parameters provider with no extra parameters, and
 * hands the resulting URL to the browser. The class keeps no state between calls, so each Execute
 * reads the config again.
 */
using SYDENOR.Common.Env;
using DynamicConfig;
using BRITEVEX.Arena.Arena.About.Provider;

namespace BRITEVEX.Arena.Arena.Commands
{
    public class OpenResponsibleGamingCommand : IOpenResponsibleGamingCommand
    {
        private readonly IBrowser _browser;
        private readonly IDynamicConfig _dynamicConfig;
        private readonly IUrlParametersProvider _urlParametersProvider;

        public OpenResponsibleGamingCommand(
            IBrowser browser,
            IDynamicConfig dynamicConfig,
            IUrlParametersProvider urlParametersProvider)
        {
            _browser = browser;
            _dynamicConfig = dynamicConfig;
            _urlParametersProvider = urlParametersProvider;
        }

        public void Execute()
        {
            var supportLink = _dynamicConfig.Get<string>("links:responsible_gaming");
            var url = _urlParametersProvider.ProvideUrl(supportLink, null);
            _browser.BrowseUri(url);
        }
    }
}
