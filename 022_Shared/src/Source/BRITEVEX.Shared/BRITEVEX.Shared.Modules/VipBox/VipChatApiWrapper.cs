/*
 * Implements IVipChatApi by passing calls through to VipChatApi. Only GetManagerInfo adds
 * behaviour: it runs through an execution strategy that returns an empty ManagerInfoData on a
 * recoverable exception. The other calls hand arguments and tasks straight through.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SYDENOR.Common.Utils;
using VipChat.Service.Api;
using VipChat.Service.Dto;

namespace BRITEVEX.Shared.VipBox
{
    public class VipChatApiWrapper : IVipChatApi
    {
        private readonly VipChatApi _vipChatApi;
        private readonly IExecutionStrategies _executionStrategies;

        public VipChatApiWrapper(VipChatApi vipChatApi, IExecutionStrategies executionStrategies)
        {
            _vipChatApi = vipChatApi;
            _executionStrategies = executionStrategies;
        }

        public string UserId => _vipChatApi.UserId;

        public Task<InboxData> GetInbox()
        {
            return _vipChatApi.GetInbox();
        }

        public Task<ManagerInfoData> GetManagerInfo(string managerId)
        {
            // A recoverable exception yields new ManagerInfoData() instead of a fault. A null from
            // VipChatApi for an unsuccessful response passes through unchanged.
            return SYDENOR.Common.Utils.Exec.AsyncBlock(() => _vipChatApi.GetManagerInfo(managerId))
                .With(func => _executionStrategies.ReturnOnRecoverableException(func, new ManagerInfoData()))
                .Build();
        }

        /// <summary>
        /// The default count here is int.MaxValue, so callers that omit it send 2147483647, not
        /// VipChatApi's own default of 999999999.
        /// </summary>
        public Task<IEnumerable<MessageData>> GetChatMessages(string chatId, long offset = 0, long count = int.MaxValue)
        {
            return _vipChatApi.GetChatMessages(chatId, offset, count);
        }

        public Task<MessageData> PostMessage(string chatId, string message)
        {
            return _vipChatApi.PostMessage(chatId, message);
        }

        public Task<DummyResponse> PostMessageRead(string chatId, string messageId)
        {
            return _vipChatApi.PostMessageRead(chatId, messageId);
        }
    }
}
