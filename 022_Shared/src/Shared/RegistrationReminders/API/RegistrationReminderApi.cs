/*
 * Sends the UPDATE_REMINDER_TS command to the main server's "Common" RPC, with the request body
 * carrying the current session's user and session IDs.
 */
using System.Threading.Tasks;
using BRITEVEX.Shared.API.Infra;
using BRITEVEX.Shared.API.Infra.Communicators;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Utility;
using Core.Http;

namespace BRITEVEX.Shared.RegistrationReminders.API
{
    public class RegistrationReminderApi : ApiBase
    {
        protected static readonly RpcAddress CommonRpc = new RpcAddress(ServerCommunicator.Main, "Common", RequestPlacement.Body);
        private readonly GameSession _gameSession;

        public RegistrationReminderApi(ApiRequestManager apiRequestManager, GameSession gameSession)
            : base(apiRequestManager)
        {
            _gameSession = gameSession;
        }

        public async Task UpdateReminderInfo()
        {
            // The request is built inside a lambda, so the IDs are read when MakeRequest calls it,
            // not when this method is entered. ConfigureAwait(false) keeps the continuation off
            // the captured context.
            await MakeRequest<object>(CommonRpc, () => new RegistrationReminderUpdateRequest() { 
                user_id = _gameSession.Session.UserId,
                session_id = _gameSession.Session.SessionId}, true).
                ConfigureAwait(false);
        }
    }
}
