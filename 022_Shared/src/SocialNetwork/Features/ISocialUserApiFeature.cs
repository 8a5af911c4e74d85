using System.Collections.Generic;
using System.Threading.Tasks;
using SYDENOR.Common.SocialNetwork;

namespace SocialNetwork.Features
{
    // Reads the signed-in user's friends from the network.
    public interface ISocialUserApiFeature
    {
        Task<IReadOnlyList<SocialNetworkFriend>> GetFriends();
    }
}
