/*
 * Loads user info for a given server session, returning the shared user info model asynchronously.
 */
using System.Threading.Tasks;
using ApiCommunication.Network;
using SYDENOR.Common.Model;
using BRITEVEX.Shared.API.UserInfo;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Shared.API
{
	public interface ILobbyRawApi
    {
        Task<UserInfoModel> GetUserInfo(ServerSession serverSession);
    }
}
