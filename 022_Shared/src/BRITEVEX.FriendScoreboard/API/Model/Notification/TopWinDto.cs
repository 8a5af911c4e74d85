namespace BRITEVEX.FriendScoreboard.API.Model.Notification
{
    // The messenger's "topwin_update" message: the player's win is the top one among friends. Its arrival is the
    // news; the toast shows the player's own profile.
    public class TopWinDto
    {
    }
}
