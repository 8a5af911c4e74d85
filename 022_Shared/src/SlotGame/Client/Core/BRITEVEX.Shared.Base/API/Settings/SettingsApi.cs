/*
 * Reads and writes a user's booster tutorial state through two main-communicator RPCs, stamping
 * every request with the current session's user id and session id. Writing sends the enum's
 * integer value as a string. Reading parses the server's string back into the enum and falls back
 * to the default value when it cannot.
 */
using System;
using System.Threading.Tasks;
using BRITEVEX.Shared.API.Infra;
using BRITEVEX.Shared.API.Infra.Communicators;
using BRITEVEX.Shared.Boosters.Models;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Shared.API.Settings
{
    public class SettingsApi : ApiBase
    {
        protected static readonly RpcAddress GetBoostersTutorialStateRpc = new RpcAddress(
            ServerCommunicator.Main, "common/dataSaverGet.do");

        protected static readonly RpcAddress UpdateBoostersTutorialStateRpc = new RpcAddress(
            ServerCommunicator.Main, "common/dataSaverPost.do");

        private readonly GameSession _gameSession;

        public SettingsApi(ApiRequestManager apiRequestManager, GameSession gameSession)
            : base(apiRequestManager)
        {
            _gameSession = gameSession;
        }

        public async Task<BoosterTutorialStates> GetTutorialState()
        {
            // The request object is built inside a lambda, so the user and session ids are read
            // from the session when the lambda runs, not when this method is entered.
            var state = await MakeRequest<string>(GetBoostersTutorialStateRpc,
                () => new GetBoostersTutorialStateRequest
                {
                    user_id = _gameSession.Session.UserId,
                    session_id = _gameSession.Session.SessionId,
                }).ConfigureAwait(false);

            // Matching ignores case and also accepts numeric text, so the "2" written by
            // UpdateTutorialState parses back to value 2. Null or unrecognised text makes TryParse
            // fail, which yields the enum's zero value.
            var parsed = Enum.TryParse(state, true, out BoosterTutorialStates parsedState);
            return parsed ? parsedState : default(BoosterTutorialStates);
        }

        public async Task UpdateTutorialState(BoosterTutorialStates state)
        {
            await MakeRequest<object>(UpdateBoostersTutorialStateRpc,
                () => new UpdateBoostersTutorialStateRequest
                {
                    user_id = _gameSession.Session.UserId,
                    session_id = _gameSession.Session.SessionId,
                    data = ((int) state).ToString()
                }).ConfigureAwait(false);
        }
    }
}
