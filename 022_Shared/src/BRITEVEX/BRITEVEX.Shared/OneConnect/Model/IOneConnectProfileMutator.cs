/*
 * Takes a OneConnect user profile through UpdateProfile; IOneConnectProfileProvider exposes a
 * value of the same type.
 */
using BRITEVEX.Social.OneConnect.Model;

namespace BRITEVEX.Shared.OneConnect.Model
{
    public interface IOneConnectProfileMutator
    {
        void UpdateProfile(OneConnectUserInfo networkProfile);
    }
}
