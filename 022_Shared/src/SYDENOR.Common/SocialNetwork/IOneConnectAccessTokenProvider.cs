/*
 * Holds a single read-write access token string.
 */
namespace SYDENOR.Common.SocialNetwork
{
    public interface IOneConnectAccessTokenProvider
    {
        string AccessToken { get; set; }
    }
}
