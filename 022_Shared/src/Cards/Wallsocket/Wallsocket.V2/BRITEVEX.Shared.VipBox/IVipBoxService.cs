/*
 * Service that exposes enabled, maintenance and unread-count state, each with a change event of
 * the matching type, plus a Refresh call.
 */
using System;

namespace BRITEVEX.Shared.VipBox
{
    public interface IVipBoxService
    {
        event Action<int> UnreadMessagesChanged;
        event Action<bool> EnabledChanged;
        event Action<bool> MaintenanceChanged;
        bool IsEnabled { get; }
        bool IsMaintenance { get; }
        int UnreadMessagesCount { get; }
        void Refresh();
    }
}
