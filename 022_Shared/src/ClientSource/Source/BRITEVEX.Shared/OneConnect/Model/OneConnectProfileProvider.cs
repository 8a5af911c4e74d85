/*
 * Keeps the latest OneConnect user profile in memory for readers of NetworkProfile. Each update
 * also copies that profile's token into the LastToken setting.
 */
using BRITEVEX.Shared.Settings;
using BRITEVEX.Social.OneConnect.Model;

namespace BRITEVEX.Shared.OneConnect.Model
{
    public class OneConnectProfileProvider : IOneConnectProfileProvider, IOneConnectProfileMutator
    {
        private OneConnectUserInfo _networkProfile;
        private readonly OneConnectSettings _oneConnectSettings;

        public OneConnectProfileProvider(OneConnectSettings oneConnectSettings)
        {
            _oneConnectSettings = oneConnectSettings;
        }

        public OneConnectUserInfo NetworkProfile
        {
            get { return _networkProfile; }
        }

        public void UpdateProfile(OneConnectUserInfo networkProfile)
        {
            _networkProfile = networkProfile;
            // The field is assigned before the token is read, so a null profile clears the cached
            // value and then throws here, leaving LastToken unchanged.
            _oneConnectSettings.LastToken.Value = networkProfile.Token;
        }
    }
}
