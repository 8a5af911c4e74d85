/*
 * Sends the user's contact details to the user service and reports the outcome as a
 * ResponseResult. Before sending, the method stamps the caller's object with the current session's
 * user id and session id. An API error code is translated through GetResponseResult. Any other
 * AppException is logged as a warning and reported as code 0.
 */
using SYDENOR.Common.Dal;
using System;
using System.Threading.Tasks;
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.Network;
using Core;
using Core.Http;
using SYDENOR.Common.Dal.Communicators;
using SYDENOR.Common.Dal.Model.UniformRequest;
using SYDENOR.Common.Logging;
using BRITEVEX.Shared.API.Model.InApp;
using BRITEVEX.Shared.Common.Model;
using XLog;
using ApiCommunication.Exceptions;
using static BRITEVEX.Shared.API.Model.InApp.InAppUserInfoDetailResponse;

namespace BRITEVEX.Shared.API
{
    public class InAppUserDetailsApi
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(InAppUserDetailsApi));

        /// <summary>
        /// POST to the infrastructure communicator; the request placement is left at its default
        /// value.
        /// </summary>
        private static readonly RpcAddress UserDetailsRpc =
            new RpcAddress(
                ServerCommunicator.Infrastructure,
                "public/userservice/updateUserPersonalProperties.do",
                default(RequestPlacement),
                HttpMethod.Post);

        private readonly GameSession _gameSession;
        private readonly IRequestConveyor _requestConveyor;

        public InAppUserDetailsApi(GameSession gameSession, IRequestConveyor requestConveyor)
        {
            _gameSession = gameSession;
            _requestConveyor = requestConveyor;
        }

        public async Task<ResponseResult> SendUserDetail(InAppUserInfoDetailVO data)
        {
            // This overwrites the ids on the caller's object, so any user_id or sessionId the
            // caller set is replaced by the live session values.
            data.user_id = _gameSession.Session.UserId;
            data.sessionId = _gameSession.Session.SessionId;

            // The conveyor calls this delegate to get the body, and it returns the same mutated
            // object rather than a copy.
            object GetData() => data;

            try
            {
                // The typed response body is discarded; reaching the next line counts as success.
                await _requestConveyor.MakeRequest<InAppUserInfoDetailResponse>(UserDetailsRpc, GetData, new RequestExecutionParams(true))
                    .ConfigureAwait(false);

                // possible responses:
                //     email wrong => -90
                //     success => 0
                return GetResponseResult(0);
            }
            catch (ApiResponseException e)
            {
                // The server's error code decides the result: -90 gives UserEmailWrong, and any
                // other non-zero code gives None.
                return GetResponseResult(e.ErrorCode);
            }
            catch (AppException e)
            {
                // A non-API failure is only logged, then reported as code 0, which maps to
                // UserDetailsValid.
                Log.Warn(LogCategory.Application, $"Unimproved {nameof(InAppUserInfoDetailResponse)} error", e);
                return GetResponseResult(0);
            }
        }
    }
}
