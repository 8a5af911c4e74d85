/*
 * Async authentication contract covering standalone register and login, social and OneConnect
 * login, merging one account kind into another, and fetching a Facebook long-lived token. The
 * register, login and token calls return their results wrapped in UniformResponse. The three merge
 * calls return a bare Task, so they report only completion or failure. Each merge takes the social
 * side's ServerSession plus the user and session ids of the account being merged in.
 */
using ApiCommunication.Network;
using SYDENOR.Common.Model;
using BRITEVEX.Shared.API.FbLongLiveToken;
using BRITEVEX.Shared.API.Model.Auth;
using BRITEVEX.Social.OneConnect.Model;
using System.Threading.Tasks;

namespace BRITEVEX.Shared.API
{
    public interface IAuthenticationApi
    {
        Task<UniformResponse<RegisterResponse>> StandaloneRegister();

        Task<UniformResponse<LoginResponse>> StandaloneLogin();

        Task MergeStandaloneWithOneConnect(ServerSession socialServerSession, string standaloneUserId, string standaloneSessionId, OneConnectUserInfo oneConnectUserInfo);

        Task MergeStandaloneWithFacebook(ServerSession socialServerSession, string standaloneUserId, string standaloneSessionId, string accessToken, string targetId);

        /// <summary>
        /// Unlike the other two merges, this one carries both the Facebook credentials and the
        /// OneConnect user info.
        /// </summary>
        Task MergeOneConnectWithFacebook(ServerSession socialServerSession, string oneConnectUserId, string oneConnectSessionId, string facebookAccessToken, string facebookSnId, OneConnectUserInfo oneConnectUserInfo);

        Task<UniformResponse<LoginResponse>> SocialLogin(string snId, string accessToken);

        Task<UniformResponse<LoginResponse>> OneConnectLogin(string token);

		Task<UniformResponse<GetFbLongLiveTokenResponse>> GetFbLongLiveToken(ServerSession serverSession, string accessToken);
    }
}
