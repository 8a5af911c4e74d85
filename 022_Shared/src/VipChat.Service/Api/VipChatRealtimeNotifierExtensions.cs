/*
 * Disposes a notifier only when it also implements IDisposable; a null notifier is ignored.
 */
using System;

namespace VipChat.Service.Api
{
    public static class VipChatRealtimeNotifierExtensions
    {
        public static void DisposeIfNotNull(this IVipChatRealtimeNotifier notifier)
        {
            (notifier as IDisposable)?.Dispose();
        }
    }
}
