/*
 * One clan member's chest points, with a flag marking the local user. ClanChestsModel finds that
 * user by the flag and falls back to Empty, which has zero points.
 */
namespace BRITEVEX.Clans.API.Chests.Model.State
{
    public class ClanChestsUserStateModel
    {
        public static readonly ClanChestsUserStateModel Empty = new ClanChestsUserStateModel(0, 0, false);

        public ClanChestsUserStateModel(
            long userId,
            long points,
            bool isOwnUser)
        {
            UserId = userId;
            Points = points;
            IsOwnUser = isOwnUser;
        }

        public long UserId { get; }
        public long Points { get; }
        public bool IsOwnUser { get; }
    }
}
