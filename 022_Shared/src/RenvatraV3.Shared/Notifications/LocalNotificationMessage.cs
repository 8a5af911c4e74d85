#if __IOS__
#endif

namespace BRITEVEX.Shared.Notifications
{
    public class LocalNotificationMessage
    {
        public const string TitleKey = "Title";
        public const string MessageKey = "Message";
        public const string MessageTypeKey = "messagetype";

        public readonly string Title;
        public readonly string Message;
        public readonly int MessageType;

        public LocalNotificationMessage(string title, string message, int messageType)
        {
            Title = title;
            Message = message;
            MessageType = messageType;
        }

        public LocalNotificationMessage(string title, string message, LocalMessageTypes messageType)
            : this(title, message, (int)messageType)
        {
        }

    }
}
