/*
 * A one-shot step that can be started, reports Done and is disposable.
 */
using System;

namespace MinigameEngine.Infrastructure.Executor.OnceExecute
{
    public interface IOnceExecute : IDisposable
    {
        bool IsInitial { get; }

        string SharedArea { get; }

        bool IsDone { get; }

        void Start();

        event EventHandler Done;
    }
}
