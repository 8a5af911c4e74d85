namespace BRITEVEX.FriendScoreboard.API.Model
{
    public enum FriendScoreboardMode
    {
        None,
        Leaders
    }
}
