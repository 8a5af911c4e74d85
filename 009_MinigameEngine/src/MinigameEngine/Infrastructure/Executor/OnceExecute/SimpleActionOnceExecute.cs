using System;

namespace MinigameEngine.Infrastructure.Executor.OnceExecute
{
    /// <summary>Runs a plain call (add or remove a scene element) and is done at once.</summary>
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
            OnDone();
        }
    }
}
