using BRITEVEX.Shared.Analytics.EventStreaming.Service;
namespace BRITEVEX.Shared.Analytics.EventStreaming.Events
{
    public class AppsFlyerInstallConversionFailureEvent : EventBase
    {
        //<msg_short>APPS_FLYER_INSTALL_CONVERSION_FAILURE</msg_short>
        //<msg_full>The install attribution failed to retrieve the data from the Conversion Server</msg_full>
        public string params_string; //<name>Params string</name>
        public AppsFlyerInstallConversionFailureEvent(object paramsString)
            : base("APPS_FLYER_INSTALL_CONVERSION_FAILURE")
        {
            params_string = paramsString != null ? paramsString.ToString() : null;
        }
    }
}
