/*
 * Reports Standalone as the startup social platform; the value is set at construction and never
 * changes.
 */
using SYDENOR.Common.Env;

namespace BRITEVEX.Contracts.Session
{
    public class MobileStartupSocialPlatformProvider : IStartupSocialPlatformProvider
    {
        public SocialPlatform StartupSocialPlatform { get; } = SocialPlatform.Standalone;
    }
}
