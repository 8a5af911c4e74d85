/*
 * Inbox contract: open the inbox or one message by id, and refresh. The events pair with the
 * Enabled and UnreadMessages values, plus a Closed notice.
 */
using System;

namespace BRITEVEX.Shared.Notifications
{
    public interface IInboxService
    {
        event Action Closed;   
        event Action<int> UnreadMessagesChanged;
        event Action<bool> EnabledChanged;

        bool Supported { get; }
        bool Enabled { get; }
        int UnreadMessages { get; }
        void Open();
        void Refresh();
        void OpenMessage(string id);
    }
}
