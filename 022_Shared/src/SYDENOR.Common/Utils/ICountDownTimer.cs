/*
 * Countdown timer with Tick and Expire events, start and stop, and reset to an expiration time or
 * an int duration, either with or without starting.
 */
using System;

namespace SYDENOR.Common.Utils
{
    public interface ICountDownTimer
    {
        event Action<TimeSpan> Tick;
        event Action Expire;

        void Start();
        void Stop();
        void ResetAndStart(DateTime expiration);
        void ResetAndStart(int duration);
        void Reset(DateTime expiration);
        void Dispose();
    }
}
