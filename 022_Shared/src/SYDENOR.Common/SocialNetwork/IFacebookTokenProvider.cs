/*
 * Holds read-write access token and authorization token strings.
 */
namespace SYDENOR.Common.SocialNetwork
{
    public interface IFacebookTokenProvider
    {
        string AccessToken { get; set; }
        string AuthorizationToken { get; set; }
    }
}
