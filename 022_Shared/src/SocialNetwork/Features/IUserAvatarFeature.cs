using SYDENOR.Common.SocialNetwork;

namespace SocialNetwork.Features
{
    // Gives the function building a user's avatar address for a size.
    public interface IUserAvatarFeature
    {
        UserAvatarUriDelegate GetUserAvatarUriDelegate { get; }
    }
}
