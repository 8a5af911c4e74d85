/*
 * Cycles a blink across after purchase bonus indicators. A repeating sequence blinks the current
 * indicator, waits BlinkInterval, then moves to the previous indicator, wrapping from the first
 * back to the last. Start, Stop and Dispose drive the activator built in the constructor.
 */
using System;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Actions.Interval;

namespace BRITEVEX.Shared.Payments.View
{
    public class AfterPurchaseBonusIndicatorsAnimator : IDisposable
    {
        private const int BlinkInterval = 600;

        private readonly IAfterPurchaseBonusIndicator[] _indicators;
        private readonly ActionActivator _activator;
        private int _currentIndicator;

        public AfterPurchaseBonusIndicatorsAnimator(IFramePulse framePulse, IAfterPurchaseBonusIndicator[] indicators)
        {
            _indicators = indicators.Where(badge => badge != null).ToArray();
            // With no non-null indicators, no activator is created, and Start, Stop and Dispose do
            // nothing through their null-conditional calls.
            if (_indicators.Length == 0) return;

            _activator = new ActionActivator(framePulse, BuildAnimation());
            // Starts from the last indicator; with three indicators the blink order is 2, 1, 0, 2,
            // 1 and so on.
            _currentIndicator = _indicators.Length - 1;
        }

        public void Start()
        {
            _activator?.Start();
        }

        public void Stop()
        {
            _activator?.Stop();
        }

        public void Dispose()
        {
            _activator?.End();
        }

        private AbstractIntervalAction BuildAnimation()
        {
            var blink = new FuncIntervalAction(() => { _indicators[_currentIndicator].ShowBlink(); }, true);
            var incrementCounter = new FuncIntervalAction(() =>
            {
                // The pre-decrement wraps below zero back to the last index, which keeps
                // _currentIndicator inside the array.
                if (--_currentIndicator < 0)
                    _currentIndicator = _indicators.Length-1;
            }, true);
            var interval = new EmptyIntervalAction(BlinkInterval);

            return new RepeatInterval(new SequenceInterval(blink, interval, incrementCounter));
        }
    }
}
