/*
 * Maps a social platform to a client type.
 */
using SYDENOR.Common.Model;

namespace SYDENOR.Common.Env
{
    public interface IClientTypeResolver
    {
        ClientType Resolve(SocialPlatform socialPlatform);
    }
}
