/*
 * Runs a delegate synchronously and then reports done.
 */
using System;

namespace MinigameEngine.Infrastructure.Executor.OnceExecute
{
    public class SimpleActionOnceExecute : BaseOnceExecute
    {
        private readonly Action _action;

        public SimpleActionOnceExecute(Action action, bool isInitial)
            : base(isInitial)
        {
            _action = action;
        }

        protected override void StartCore()
        {
            _action();
            // If the delegate throws, this line is skipped and Done never fires.
            OnDone();
        }
    }
}
