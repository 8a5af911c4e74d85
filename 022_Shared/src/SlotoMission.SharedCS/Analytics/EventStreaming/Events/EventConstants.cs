/*
 * Holds string constants shared by event code: a not-available marker, a game id, and a filter
 * type.
 */
namespace BRITEVEX.Analytics.EventStreaming.Events
{
    public class EventConstants
    {
        public const string NotAvailable = "n";
        public static readonly string GameId = 2.ToString();
        public const string FilterEventTypeBusinessMonitoring = "BUSINESS_MONITORING";
    }
}
