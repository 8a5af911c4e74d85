using SYDENOR.Common.Model;

namespace SYDENOR.Common.Env
{
    /// <summary>The client type the server knows this build by when the player signs in with the given network
    /// (each platform's build registers its own).</summary>
    public interface IClientTypeResolver
    {
        ClientType Resolve(SocialPlatform socialPlatform);
    }
}
