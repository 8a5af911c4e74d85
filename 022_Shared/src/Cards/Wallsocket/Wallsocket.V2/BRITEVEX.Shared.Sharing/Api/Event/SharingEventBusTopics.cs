/*
 * Topic name string that goes with the sharing event names.
 */
namespace BRITEVEX.Sharing.API.Event
{
    public static class SharingEventBusTopics
    {
        public const string Topic = "SM.Sharing";
    }
}
