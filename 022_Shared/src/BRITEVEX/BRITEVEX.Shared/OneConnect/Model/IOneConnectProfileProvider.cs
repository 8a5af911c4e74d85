/*
 * Exposes the OneConnect network profile as a read-only property.
 */
using BRITEVEX.Social.OneConnect.Model;

namespace BRITEVEX.Shared.OneConnect.Model
{
    public interface IOneConnectProfileProvider
    {
        OneConnectUserInfo NetworkProfile { get; }
    }
}
