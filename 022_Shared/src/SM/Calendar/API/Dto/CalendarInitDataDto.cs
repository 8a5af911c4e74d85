/*
 * Carries calendar, month, game and mini-game identifiers plus a bet config name and a maximum
 * line count.
 */
namespace SM.Calendar.API.Dto
{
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

        /// <summary>
        /// Copies its eight arguments into the same-named public fields. There are no null or range
        /// checks, and the fields stay writable afterwards.
        /// </summary>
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
