/*
 * Schedules one refresh after a deadline plus an extra delay. SetupExpirationTask waits, then runs
 * the subclass's SchedulerTask and hands its result to ProcessData. Each setup cancels and
 * disposes the previous token source before making a new one, and Dispose cancels the current one.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using SYDENOR.Common.Time;

namespace SYDENOR.Common.Utils.Expiration
{
    public abstract class SetupExpiration<T> : DisposableType
    {
        private readonly double _additionalDelay;
        private readonly IDelayWrapper _delayWrapper;
        private CancellationTokenSource _expirationToken;

        protected abstract Task<T> SchedulerTask { get; }

        protected SetupExpiration(double additionalDelay, IDelayWrapper delayWrapper)
        {
            _additionalDelay = additionalDelay;
            _delayWrapper = delayWrapper;
        }

        public void SetupExpirationTask(DateTime ttf)
        {
            var token = CreateExpirationToken();

            // Example: a deadline 5 s away with 1000 ms extra gives 6000 ms, which is scheduled; a
            // deadline already passed gives a value at or below the extra delay, so nothing is
            // scheduled, though the old token was still cancelled above.
            var ms = (ttf - DateTime.UtcNow).TotalMilliseconds + _additionalDelay;
            // The cap keeps the later int cast in Delay within range.
            ms = Math.Min(ms < 0.0 ? 0.0 : ms, int.MaxValue);
            if (ms <= 0 || ms <= _additionalDelay) return;

            Delay(ms, token).Then(() => Refresh(token), token);
        }

        private void Refresh(CancellationToken token)
        {
            SchedulerTask.Then(ProcessData, token);
        }

        private Task Delay(double ms, CancellationToken token)
        {
            return _delayWrapper.Delay((int)ms, token);
        }

        protected virtual void ProcessData(T data)
        {
        }

        private CancellationToken CreateExpirationToken()
        {
            CancelExpiration();

            _expirationToken = new CancellationTokenSource();
            return _expirationToken.Token;
        }

        private void CancelExpiration()
        {
            if (_expirationToken == null) return;

            _expirationToken.Cancel();
            _expirationToken.Dispose();
        }

        public override void Dispose()
        {
            base.Dispose();

            CancelExpiration();
        }
    }
}
