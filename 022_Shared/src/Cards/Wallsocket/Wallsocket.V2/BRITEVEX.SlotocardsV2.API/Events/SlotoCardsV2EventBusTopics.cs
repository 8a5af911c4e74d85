/*
 * Topic name string for cards V2 events. The ShinyWand contracts hold the same text under
 * SMSlotoCardsV2Topic.
 */
namespace BRITEVEX.SlotoCardsV2.API.Events
{
    public static class SlotoCardsV2EventBusTopics
    {
        public const string SlotoCardsV2 = "SM.SlotoCardsV2";
    }
}
