/*
 * Event name strings for cards bingo, each equal to its constant's name. They go with the topic in
 * SlotoCardsBingoEventBusTopics.
 */
namespace BRITEVEX.SlotoCardsBingo.API.Events
{
    public static class SlotoCardsBingoEventBusEvents
    {
        public const string OpenSlotoCardsBingo = "OpenSlotoCardsBingo";
        public const string CloseSlotoCardsBingo = "CloseSlotoCardsBingo";
        public const string ShowBingoLobbyIndication = "ShowBingoLobbyIndication";
        public const string ShowBingoWidget = "ShowBingoWidget";
        public const string GetBingoCards = "GetBingoCards";
    }
}
