/*
 * Inbox view that can show, force an update and open a message by id, raising download and close
 * events.
 */
using System;

namespace BRITEVEX.Shared.Notifications
{
    public interface IInboxContainer
    {
        event Action OnMessagesDownloaded;

        event Action OnClosed;

        void Show();

        void ForceUpdate();

        void OpenMessageById(string id);
    }
}
