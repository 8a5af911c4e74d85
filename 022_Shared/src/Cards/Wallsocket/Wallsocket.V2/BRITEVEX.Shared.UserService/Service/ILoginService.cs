/*
 * Login contract with a feature flag and four async calls. The calls cover mobile login, a social
 * id with access token, a one id, and a refresh from a game session, and each yields a
 * UserSession.
 */
using System.Threading.Tasks;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Shared.UserService.Service
{
    public interface ILoginService
    {
        bool IsFeatureEnabled { get; }
        Task<UserSession> LoginMobile();
        Task<UserSession> LoginSocial(string id, string accessToken);
        Task<UserSession> LoginOneConnect(string oneId);
        Task<UserSession> Refresh(GameSession gameSession);
    }
}
