/*
 * Carries the outcome of the authenticated root controller: what kind of end it was, the last
 * login mode, and an optional screen mode and user details.
 */
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Contracts.Session;
using BRITEVEX.Login.API.Model;
using BRITEVEX.Social.OneConnect.Model;
using SocialNetwork.Features;

namespace BRITEVEX.Arena.Init
{
    public class AuthenticatedRootResult : ControllerResultBase
    {
        public readonly CompleteResult Result;

        /// <summary>
        /// Left at default(LoginScreenMode) by callers that pass no screen mode, such as the
        /// session-killed and session-expired paths.
        /// </summary>
        public readonly LoginScreenMode Mode;

        /// <summary>
        /// The shown handlers set at most one user field: the social user on social login and the
        /// OneConnect info on OneConnect login. Both stay null otherwise.
        /// </summary>
        public readonly SocialNetworkUser SocialNetworkUser;
        public readonly OneConnectUserInfo OneConnectUserInfo;

        public readonly LoginMode LastLoginMode;

        public AuthenticatedRootResult(ControllerBase controller, CompleteResult result, LoginMode lastLoginMode, 
            LoginScreenMode mode = default(LoginScreenMode), 
            SocialNetworkUser socialNetworkUser = default(SocialNetworkUser), 
            OneConnectUserInfo oneConnectUserInfo = default(OneConnectUserInfo))
            : base(controller)
        {
            Result = result;
            Mode = mode;
            SocialNetworkUser = socialNetworkUser;
            OneConnectUserInfo = oneConnectUserInfo;
            LastLoginMode = lastLoginMode;
        }
        
        public enum CompleteResult
        {
            SocialLogin,
            OneConnectLogin,
            StandaloneLogin,
            Logout,
            ErrorFallback,
            ResourceError,
            Disposed
        }
    }
}
