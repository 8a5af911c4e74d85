/*
 * Empty data type for top-win notifications; it declares no fields.
 */
namespace BRITEVEX.FriendScoreboard.API.Model.Notification
{
    public class TopWinDto
    {
    }
}
