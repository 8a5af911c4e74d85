/*
 * Builds the VIP box server requests on the VipBox communicator. Each method makes an RpcAddress
 * from a path, placement and HTTP method. It also defines a parameters function that yields a
 * UniformRequest with the session's user id, session id and the call's fields. Both go to the
 * request conveyor. Parameters are passed as a function, so session values are read whenever the
 * conveyor invokes it, not when the method starts.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.API.Infra.Communicators;
using ApiCommunication.API.Infra.Validators;
using ApiCommunication.Network;
using Core.Http;
using SYDENOR.Common.Dal.Communicators;
using SYDENOR.Common.Dal.Model.UniformRequest;
using BRITEVEX.Shared.Common.Model;
using VipChat.Service.Api;
using VipChat.Service.Dto;

namespace BRITEVEX.Shared.VipBox
{
    public class VipChatApi : IVipChatApi
    {
        private readonly GameSession _gameSession;
        private readonly IRequestConveyor _requestConveyor;

        private static readonly ServerCommunicator ServerCommunicator = ServerCommunicator.VipBox;

        /// <summary>
        /// Read from the current session on each access, not cached.
        /// </summary>
        public string UserId => _gameSession.Session.UserId;
        public VipChatApi(GameSession gameSession, IRequestConveyor requestConveyor)
        {
            _gameSession = gameSession;
            _requestConveyor = requestConveyor;
        }

        public async Task<InboxData> GetInbox()
        {
            var rpcAddress = new RpcAddress(ServerCommunicator, "inbox", RequestPlacement.Body, HttpMethod.Get);

            object parameters() => new UniformRequest()
                .WithUserIdUnderscore(_gameSession.Session.UserId)
                .WithSessionIdUnderscore(_gameSession.Session.SessionId)
                .Fields;

            return await _requestConveyor.MakeRequest<InboxData>(rpcAddress, parameters, new RequestExecutionParams(true, true));
        }

        public async Task<ManagerInfoData> GetManagerInfo(string managerId)
        {
            // managerId goes both into the path and into a field. A null managerId yields the path
            // "manager/".
            var rpcAddress = new RpcAddress(ServerCommunicator, "manager/" + managerId, RequestPlacement.Body, HttpMethod.Get);

            object parameters() => new UniformRequest()
                .WithUserIdUnderscore(_gameSession.Session.UserId)
                .WithSessionIdUnderscore(_gameSession.Session.SessionId)
                .WithField("managerId", managerId)
                .Fields;

            // Uses the safe variant, so an unsuccessful response returns null to the caller
            // instead of throwing.
            var response = await _requestConveyor.MakeRequestSafe<ManagerInfoData>(rpcAddress, parameters, new RequestExecutionParams(true, true));
            return response.IsSuccessful ? response.Data : null;
        }

        /// <summary>
        /// offset and count are sent as strings. For example, offset 40 and count 20 become "40"
        /// and "20", and an omitted count sends "999999999".
        /// </summary>
        public async Task<IEnumerable<MessageData>> GetChatMessages(string chatId, long offset = 0, long count = 999999999)
        {
            var rpcAddress = new RpcAddress(ServerCommunicator, $"inbox/{chatId}/messages", RequestPlacement.Body, HttpMethod.Get);

            object parameters() => new UniformRequest()
                .WithUserIdUnderscore(_gameSession.Session.UserId)
                .WithSessionIdUnderscore(_gameSession.Session.SessionId)
                .WithField("chatId", chatId)
                .WithField("offset", offset.ToString())
                .WithField("count", count.ToString())
                .Fields;

            return await _requestConveyor.MakeRequest<IEnumerable<MessageData>>(rpcAddress, parameters,
                new RequestExecutionParams(true, true));
        }

        public async Task<DummyResponse> PostMessageRead(string chatId, string messageId)
        {
            // The response data is discarded; once the request finishes, a fresh DummyResponse is
            // returned.
            var rpcAddress = new RpcAddress(ServerCommunicator, $"inbox/{chatId}/read", RequestPlacement.Body, HttpMethod.Post)
                .WithExpectNullData();

            // Only messageId is sent, as last_read_message_id; chatId appears only in the path.
            object parameters() => new UniformRequest()
                .WithUserIdUnderscore(_gameSession.Session.UserId)
                .WithSessionIdUnderscore(_gameSession.Session.SessionId)
                .WithField("last_read_message_id", messageId)
                .Fields;

            await _requestConveyor.MakeRequest<object>(rpcAddress, parameters, new RequestExecutionParams(true, true));
            return new DummyResponse();
        }

        public async Task<MessageData> PostMessage(string chatId, string message)
        {
            // Unlike the other calls, this uses the default RequestPlacement and
            // RequestExecutionParams(false).
            var rpcAddress = new RpcAddress(ServerCommunicator, $"inbox/{chatId}/messages", default(RequestPlacement), HttpMethod.Post);

            object parameters() => new UniformRequest()
                .WithUserIdUnderscore(_gameSession.Session.UserId)
                .WithSessionIdUnderscore(_gameSession.Session.SessionId)
                .WithField("text", message)
                .Fields;

            return await _requestConveyor.MakeRequest<MessageData>(rpcAddress, parameters,
                new RequestExecutionParams(false));
        }
    }
}
