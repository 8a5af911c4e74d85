using BRITEVEX.Shared.Analytics.EventStreaming.Service;
namespace BRITEVEX.Shared.Analytics.EventStreaming.Events
{
    public class AppsFlyerAppOpenAttributionEvent : EventBase
    {
        //<msg_short>APPS_FLYER_APP_OPEN_ATTRIBUTION</msg_short>
        //<msg_full>The app_open attribution was completed successfully and the map was returned</msg_full>
        public string params_map;//<name>Params map</name>

        public AppsFlyerAppOpenAttributionEvent(object paramsMap)
            : base("APPS_FLYER_APP_OPEN_ATTRIBUTION")
        {
            params_map = paramsMap != null ? paramsMap.ToString() : null;
        }
    }
}
