/*
 * Topic name string for cards bingo events.
 */
namespace BRITEVEX.SlotoCardsBingo.API.Events
{
    public static class SlotoCardsBingoEventBusTopics
    {
        public const string SlotoCardsBingo = "SM.SlotoCardsBingo";
    }
}
