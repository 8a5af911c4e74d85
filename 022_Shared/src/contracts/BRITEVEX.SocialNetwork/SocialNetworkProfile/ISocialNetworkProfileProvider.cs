/*
 * Exposes the social network profile object along with a first name and avatar URL as strings.
 */
using SocialNetwork.Features;

namespace BRITEVEX.Contracts.SocialNetwork
{
    public interface ISocialNetworkProfileProvider
    {
        SocialNetworkUser NetworkProfile { get; }

        string FirstName { get; }

        string AvatarUrl { get; }
    }
}
