/*
 * ReloginToSocialNetwork is read once from dynamic config at construction, while
 * IsSilentReloginSkipped is a writable flag that starts false.
 */
using DynamicConfig;

namespace BRITEVEX.Arena.Login
{
    public class ReloginExecutorSettings
    {
        public readonly bool ReloginToSocialNetwork;
        public bool IsSilentReloginSkipped;

        public ReloginExecutorSettings(IDynamicConfig dynamicConfig)
        {
            ReloginToSocialNetwork = dynamicConfig.Get<bool>("auto_login:relogin_to_social_network");
        }
    }
}
