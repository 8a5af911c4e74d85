/*
 * Accepts a time through SetTime, exposes an Expired event, and offers Reset.
 */
using System;

namespace SYDENOR.Common.Time
{
    public interface IExpirationMonitor
    {
        event Action Expired;

        void SetTime(DateTime time);

        void Reset();
    }
}
