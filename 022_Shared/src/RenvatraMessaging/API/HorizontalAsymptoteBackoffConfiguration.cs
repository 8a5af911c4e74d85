/*
 * Backoff whose lockout rises along a half-cosine curve from zero up to the configured maximum,
 * then stays at that maximum.
 */
using System;
using Messaging;

namespace BRITEVEX.Messaging
{
    public sealed class HorizontalAsymptoteBackoffConfiguration : IBackoffConfiguration
    {
        private readonly double _maxLockout;
        private readonly int _initialAttempts;
        private readonly int _maxAttempts;

        public HorizontalAsymptoteBackoffConfiguration(TimeSpan maxLockout, int initialAttempts, int maxAttempts)
        {
            _maxLockout = maxLockout.TotalSeconds;
            _initialAttempts = initialAttempts;
            _maxAttempts = maxAttempts;
        }

        public int MaxAttempts => _maxAttempts;

        public TimeSpan GetLockout(int reconnectCount)
        {
            // Example: maximum 10s and initialAttempts 4, so count 2 gives EaseOut(2,4)=0.5, or
            // 5s, while any count of 4 or more is clamped to 4, giving 1.0, or 10s.
            var lockOutInSeconds = _maxLockout * EaseOut(Math.Min(reconnectCount, _initialAttempts), _initialAttempts);
            return TimeSpan.FromSeconds(lockOutInSeconds);
        }

        private static double EaseOut(float r, float max)
        {
            return .5 * (1 - Math.Cos(Math.PI * r / max));
        }
    }
}
