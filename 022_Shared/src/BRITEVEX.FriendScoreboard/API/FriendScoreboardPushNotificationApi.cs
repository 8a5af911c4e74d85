/*
 * Sends a friend-passing push request over the main server's Common RPC, filling in the user and
 * session ids from the current game session.
 */
using System.Threading.Tasks;
using BRITEVEX.Shared.API.Infra;
using BRITEVEX.Shared.API.Infra.Communicators;
using BRITEVEX.Shared.Common.Model;
using Core.Http;

namespace BRITEVEX.FriendScoreboard.API
{
    public class FriendScoreboardPushNotificationApi : ApiBase
    {
        /// <summary>
        /// One RpcAddress is shared by all instances, and it places the request in the body.
        /// </summary>
        private static readonly RpcAddress CommonRpc = new RpcAddress(ServerCommunicator.Main, "Common", RequestPlacement.Body);
        private readonly GameSession _gameSession;

        public FriendScoreboardPushNotificationApi(ApiRequestManager apiRequestManager, GameSession gameSession)
            : base(apiRequestManager)
        {
            _gameSession = gameSession;
        }

        public Task SendPushNotification(string friendSnId, string secretKey)
        {
            // The factory reads the session's ids each time it is invoked, so they reflect the
            // session at that moment rather than at construction.
            return MakeRequest<object>(CommonRpc, () => new FriendScoreboardPushNotificationRequest
            {
                user_id = _gameSession.Session.UserId,
                session_id = _gameSession.Session.SessionId,
                friend_sn_id = friendSnId,
                secret_key = secretKey
            });
        }
    }
}
