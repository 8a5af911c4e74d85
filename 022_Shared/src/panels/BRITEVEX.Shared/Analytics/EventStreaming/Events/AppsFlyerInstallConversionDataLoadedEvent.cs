using BRITEVEX.Shared.Analytics.EventStreaming.Service;
namespace BRITEVEX.Shared.Analytics.EventStreaming.Events
{
    public class AppsFlyerInstallConversionDataLoadedEvent : EventBase
    {
        //<msg_short>APPS_FLYER_INSTALL_CONVERSION_DATA_LOADED</msg_short>
        //<msg_full>The install completed successfully and a map was returned </msg_full>
        public string params_map; //<name>Params map</name>
        public AppsFlyerInstallConversionDataLoadedEvent(object paramsMap)
            : base("APPS_FLYER_INSTALL_CONVERSION_DATA_LOADED")
        {
            params_map = paramsMap != null ? paramsMap.ToString() : null;
        }
    }
}
