/*
 * View-side model of one chat message: id, text, owner and delivery status.
 */
namespace VipChat.Model
{
	public class ChatMessage
	{
		public string Id;
		public string Text;
        public MessageOwners Owner;
        public MessageStatus Status;
	}
}
