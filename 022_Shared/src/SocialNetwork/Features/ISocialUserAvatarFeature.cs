/*
 * Capability that returns an avatar string for a given user id.
 */
namespace SocialNetwork.Features
{
    public interface ISocialUserAvatarFeature
    {
        string GetUserAvatar(string userId);
    }
}
