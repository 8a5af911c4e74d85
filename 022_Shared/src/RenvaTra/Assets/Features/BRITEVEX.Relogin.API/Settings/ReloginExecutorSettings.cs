/*
 * Relogin settings whose social-network flag is read once from dynamic config at construction; the
 * two silent-relogin flags start false and are freely writable.
 */
using DynamicConfig;

namespace BRITEVEX.Relogin.API.Settings
{
    public class ReloginExecutorSettings
    {
        public readonly bool ReloginToSocialNetwork;
        public bool IsSilentReloginSkipped;
        public bool IsSilentReloginInProgress;
        
        public ReloginExecutorSettings(IDynamicConfig dynamicConfig)
        {
            ReloginToSocialNetwork = dynamicConfig.Get<bool>("auto_login:relogin_to_social_network");
        }
    }
}
