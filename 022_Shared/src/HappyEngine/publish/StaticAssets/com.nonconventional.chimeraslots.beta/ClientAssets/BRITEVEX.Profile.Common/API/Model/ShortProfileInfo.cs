/*
 * Short profile of one user with a numeric id. The name defaults to "Player", and the avatar URL
 * is the only value that can change after construction.
 */
namespace BRITEVEX.Profile.API.Model
{
    public class ShortProfileInfo
    {
        public long UserId { get; }
        public string Name { get; }
        public string AvatarUrl { get; private set; }

        public static readonly ShortProfileInfo Empty = new ShortProfileInfo(0, string.Empty, string.Empty);

        public ShortProfileInfo(long userId, string name = "Player", string avatarUrl = "")
        {
            UserId = userId;
            Name = name;
            AvatarUrl = avatarUrl;
        }

        public void SetAvatarUrl(string avatarUrl)
        {
            AvatarUrl = avatarUrl;
        }
    }
}
