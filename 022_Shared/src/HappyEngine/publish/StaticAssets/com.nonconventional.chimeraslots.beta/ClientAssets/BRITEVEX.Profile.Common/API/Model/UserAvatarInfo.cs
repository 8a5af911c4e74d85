/*
 * Immutable pairing of a user id with an avatar URL, which defaults to an empty string.
 */
namespace BRITEVEX.Profile.API.Model
{
    public class UserAvatarInfo
    {
        public static readonly UserAvatarInfo Empty = new UserAvatarInfo(string.Empty, string.Empty);

        public UserAvatarInfo(string userId, string avatarUrl = "")
        {
            UserId = userId;
            AvatarUrl = avatarUrl;
        }

        public string UserId { get; }
        public string AvatarUrl { get; }
    }
}
