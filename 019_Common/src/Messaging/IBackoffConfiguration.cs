/*
 * Declares an attempt limit and a lockout duration for each reconnect count.
 */
using System;

namespace Messaging
{
    public interface IBackoffConfiguration
    {
        int MaxAttempts { get; }

        TimeSpan GetLockout(int reconnectCount);
    }
}
