/*
 * Runs a callback on each step with the elapsed time and the scaled delta until the callback
 * returns true. Duration is 0, but Finished is overridden so only the callback decides completion.
 */
using System;
using Evtero.Actions;

namespace Evtero
{
    public class ConditionalFuncAction : AbstractIntervalAction
    {
        private readonly Func<float, float, bool> _func;
        private bool _finished;

        public ConditionalFuncAction(Func<float, float, bool> func)
        {
            _func = func;
            Duration = 0;
        }

        override protected void Update(float elapsedtime, float lastupdatetime)
        {
            if (!_finished)
            {
                bool isFinished = _func(elapsedtime, lastupdatetime);
                _finished = isFinished;
            }
        }

        public override void Begin()
        {
            base.Begin();
            _finished = false;
        }

        /// <summary>
        /// base.End raises Done first. If the callback had not yet returned true, it is then called
        /// once more with the elapsed time and a zero delta.
        /// </summary>
        public override void End()
        {
            base.End();
            if (!_finished)
            {
                _func(Elapsed, 0);
                _finished = true;
            }
        }

        protected override bool Finished()
        {
            return _finished;
        }
    }
}
