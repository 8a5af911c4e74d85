/*
 * Counts nested Hold and Release calls, fires the hold callback only when the count goes from zero
 * to one, and fires the release callback only when it returns to zero.
 */
using System;

namespace BRITEVEX.Machines
{
    class HoldAction
    {
        readonly Action _onHold;
        readonly Action _onRelease;
        int _counter;

        public HoldAction(Action onHold, Action onRelease, bool isHolded = false)
        {
            _onHold = onHold;
            _onRelease = onRelease;
            // Starting held sets the count to one, so the first Hold call does not fire the hold
            // callback.
            _counter = isHolded ? 1 : 0;
        }

        public bool IsReleased
        {
            get { return _counter == 0; }
        }

        public bool IsHolded
        {
            get { return !IsReleased; }
        }

        public void Hold()
        {
            _counter++;
                
            if(_counter == 1)
                InvokeHold();
        }

        public void Release()
        {
            _counter--;

            // Extra releases clamp the count at zero and fire nothing; for example, Hold, Hold,
            // Release, Release fires each callback once.
            if (_counter < 0)
            {
                _counter = 0;
                return;
            }
            if (_counter == 0)
                InvokeRelease();
        }

        void InvokeHold()
        {
            if (_onHold != null)
                _onHold();
        }

        void InvokeRelease()
        {
            if (_onRelease != null)
                _onRelease();
        }
    }
}
