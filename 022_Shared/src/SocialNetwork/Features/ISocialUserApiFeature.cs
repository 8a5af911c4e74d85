/*
 * Optional network capability that fetches friends asynchronously as a read-only list.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SYDENOR.Common.SocialNetwork;

namespace SocialNetwork.Features
{
    public interface ISocialUserApiFeature
    {
        Task<IReadOnlyList<SocialNetworkFriend>> GetFriends();
    }
}
