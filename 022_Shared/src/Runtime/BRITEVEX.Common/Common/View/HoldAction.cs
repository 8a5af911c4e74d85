/*
 * Counts nested hold requests so the hold callback runs only when the count goes from zero to one,
 * and the release callback only when it returns to zero. Starting held sets the count to one
 * without invoking the hold callback.
 */
using System;

namespace SYDENOR.Common.View
{
    public class HoldAction
    {
        private readonly Action _onHold;
        private readonly Action _onRelease;

        private int _counter;

        public HoldAction(Action onHold, Action onRelease, bool isHolded = false)
        {
            _onHold = onHold;
            _onRelease = onRelease;
            _counter = isHolded ? 1 : 0;
        }

        public bool IsReleased => _counter == 0;

        public bool IsHolded => !IsReleased;

        public void Hold()
        {
            _counter++;
            if (_counter == 1)
                InvokeHold();
        }

        public void Release()
        {
            _counter--;

            // Extra releases are absorbed: the count is clamped back to zero and no release
            // callback fires. For example, Hold, Release, Release invokes release once.
            if(_counter < 0)
            {
                _counter = 0;
                return;
            }

            if(_counter == 0)
                InvokeRelease();
        }

        private void InvokeHold()
        {
            _onHold?.Invoke();
        }

        private void InvokeRelease()
        {
            _onRelease?.Invoke();
        }
    }
}
