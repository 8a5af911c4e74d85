/*
 * Plain data classes for the chat service: an empty response, an inbox summary, a manager profile
 * and a single message.
 */
using VipChat.Model;

namespace VipChat.Service.Dto
{
    public class DummyResponse { }

    public class InboxData
    {
        public string id;
        public string managerId;
        public long lastReadMessageId;
        public int unreadMessageCount;
        public long messageCount;
    }

    public class ManagerInfoData
    {
        public string name;
        public string photoUrl;
        public bool online;
        public string status;
    }

    public class MessageData
    {
        public string id;
        public string senderId;
        public string text;
        public long ts;
        /// <summary>
        /// A message counts as Delivered unless the data sets another status.
        /// </summary>
        public MessageStatus status = MessageStatus.Delivered;
    }
}
