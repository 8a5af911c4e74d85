using BRITEVEX.Shared.Analytics.EventStreaming.Service;
namespace BRITEVEX.Shared.Analytics.EventStreaming.Events
{
    public class AppsFlyerAttributionFailureEvent : EventBase
    {
        //<msg_short>APPS_FLYER_ATTRIBUTION_FAILURE</msg_short>
        //<msg_full>The attribution failed to retrieve the data from the Conversion Server.</msg_full>
        public string params_string; //<name>Params string</name>

        public AppsFlyerAttributionFailureEvent(object paramsString)
            : base("APPS_FLYER_ATTRIBUTION_FAILURE")
        {
            params_string = paramsString != null ? paramsString.ToString() : null;
        }
    }
}
