/*
 * Scoreboard modes: Default aliases None (0), the bet-price mode aliases Leaders (1), and the
 * remaining modes take 2 to 4.
 */
namespace BRITEVEX.FriendScoreboard.API.Model
{
    public enum FriendScoreboardMode
    {
        None,
        Leaders,
        // value chosen
        Default = None,
        ARENA_SCOREBOARD_BET_PRICE = Leaders,
        ARENA_SCOREBOARD_BALANCE = 2,
        ARENA_SCOREBOARD_WIN = 3,
        ARENA_SCOREBOARD_USER_LEVEL = 4
    }
}
