/*
 * Carries a user id, a session id and a short-lived token as request fields.
 */
namespace BRITEVEX.Shared.API.FbLongLiveToken
{
    public class GetFbLongLiveTokenRequest
    {
        public string userId;
        public string sessionId;
        public string shortLivedToken;
    }
}
