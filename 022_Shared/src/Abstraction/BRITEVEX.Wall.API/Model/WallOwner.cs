/*
 * Holds a wall user's id, display name and avatar URL as read-only values set once in the
 * constructor.
 */
namespace BRITEVEX.Wall.API
{
    public class WallUserInfo
    {
        public string UserId { get; }
        public string Name { get; }
        public string AvatarUrl { get; }

        public WallUserInfo(string userId, string name, string avatarUrl)
        {
            UserId = userId;
            Name = name;
            AvatarUrl = avatarUrl;
        }
    }
}
