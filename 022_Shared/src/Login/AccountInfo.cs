/*
 * Groups a ServerSession and a GetUserInfoResponse together; both references are readonly and are
 * set only by the constructor.
 */
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.Server.Model;
namespace BRITEVEX.Shared.Login
{
    public class AccountInfo
    {
        public readonly BRITEVEX.Shared.Server.Model.ServerSession Session;
        public readonly BRITEVEX.Shared.API.Model.Lobby.GetUserInfoResponse UserInfo;
        public AccountInfo(ServerSession session, GetUserInfoResponse userInfo)
        {
            Session = session;
            UserInfo = userInfo;
        }
    }
}
