using System;

namespace Messaging
{
    /// <summary>How long to wait before the n-th reconnect, and how many reconnects to try.</summary>
    public interface IBackoffConfiguration
    {
        int MaxAttempts { get; }

        TimeSpan GetLockout(int reconnectCount);
    }
}
