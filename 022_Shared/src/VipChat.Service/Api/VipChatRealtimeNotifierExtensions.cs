using System;

namespace VipChat.Service.Api
{
    /// <summary>
    /// The VIP box service lets its realtime notifier go when it stops: a notifier holding subscriptions (the built
    /// VipBoxRealtimeNotifier is disposable) is disposed; one that holds none has nothing to let go.
    /// </summary>
    public static class VipChatRealtimeNotifierExtensions
    {
        public static void DisposeIfNotNull(this IVipChatRealtimeNotifier notifier)
        {
            (notifier as IDisposable)?.Dispose();
        }
    }
}
