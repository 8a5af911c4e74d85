/*
 * Asynchronous VIP chat calls: inbox, manager info, chat messages paged by offset and count,
 * posting a message, and marking a message read.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using VipChat.Service.Dto;

namespace VipChat.Service.Api
{
    public interface IVipChatApi
    {
        string UserId { get; }

        Task<InboxData> GetInbox();

        Task<ManagerInfoData> GetManagerInfo(string managerId);

        Task<IEnumerable<MessageData>> GetChatMessages(string chatId, long offset, long count);

        Task<MessageData> PostMessage(string chatId, string message);

        Task<DummyResponse> PostMessageRead(string chatId, string messageId);
    }
}
