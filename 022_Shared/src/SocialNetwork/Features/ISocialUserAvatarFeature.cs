namespace SocialNetwork.Features
{
    // Gives the avatar address of any user of the network by their id.
    public interface ISocialUserAvatarFeature
    {
        string GetUserAvatar(string userId);
    }
}
