/*
 * Exposes the social platform the app started with, as a read-only value.
 */
using SYDENOR.Common.Env;

namespace BRITEVEX.Contracts.Session
{
    public interface IStartupSocialPlatformProvider
    {
        SocialPlatform StartupSocialPlatform { get; }
    }
}
