namespace BRITEVEX.FriendScoreboard.API.Model
{
    public enum FriendScoreboardMode
    {
        None,
        Leaders,
        // value chosen: no file of the sources gives them. FriendScoreboardController starts in Default (no board
        // yet: the "spin more" placeholder), as None. FriendScoreboardPanelItem's modes: the leaders' board ranks by
        // bet price (its ShowLeaders sets it), the others rank by balance, biggest win and level.
        Default = None,
        ARENA_SCOREBOARD_BET_PRICE = Leaders,
        ARENA_SCOREBOARD_BALANCE = 2,
        ARENA_SCOREBOARD_WIN = 3,
        ARENA_SCOREBOARD_USER_LEVEL = 4
    }
}
