/*
 * A do-nothing inbox service. It reports unsupported, disabled and zero unread, its methods are
 * empty, and its events start with empty handlers rather than null.
 */
using System;

namespace BRITEVEX.Shared.Notifications
{
    public class InboxServiceStub : IInboxService
    {
        public bool Supported => false;
        public bool Enabled => false;
        public int UnreadMessages => 0;

        public event Action Closed = () => { };
        public event Action<int> UnreadMessagesChanged = (a) => { };
        public event Action<bool> EnabledChanged = (a) => { };

        public void Open()
        {
        }

        public void Refresh()
        {
        }

        public void OpenMessage(string id)
        {
        }
    }
}
