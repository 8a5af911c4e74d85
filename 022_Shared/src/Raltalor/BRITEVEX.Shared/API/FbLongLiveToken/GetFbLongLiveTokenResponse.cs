/*
 * Carries the single long-lived token string of the response.
 */
namespace BRITEVEX.Shared.API.FbLongLiveToken
{
    public class GetFbLongLiveTokenResponse
    {
        public string longLivedToken;
    }
}
