namespace SM.Calendar.API.Dto
{
    // What a machine's calendar component hands the calendar module as it starts (event "SM.CalendarComponentInitialized"):
    // which calendar and art to show, the machine (game id, the config name of its average bet, its lines) and the
    // mini game the calendar opens.
    public class CalendarInitDataDto
    {
        public string CalendarId;
        public string CalendarResourceTag;
        public string MonthResourceTag;
        public int GameId;
        public string AverageBetConfigName;
        public int MaxLines;
        public string MiniGameId;
        public int MiniGameSkinId;

        public CalendarInitDataDto(string calendarId, string calendarResourceTag, string monthResourceTag, int gameId,
            string averageBetConfigName, int maxLines, string miniGameId, int miniGameSkinId)
        {
            CalendarId = calendarId;
            CalendarResourceTag = calendarResourceTag;
            MonthResourceTag = monthResourceTag;
            GameId = gameId;
            AverageBetConfigName = averageBetConfigName;
            MaxLines = maxLines;
            MiniGameId = miniGameId;
            MiniGameSkinId = miniGameSkinId;
        }
    }
}
