/*
 * Capability that exposes a UserAvatarUriDelegate from the common social-network library.
 */
using SYDENOR.Common.SocialNetwork;

namespace SocialNetwork.Features
{
    public interface IUserAvatarFeature
    {
        UserAvatarUriDelegate GetUserAvatarUriDelegate { get; }
    }
}
