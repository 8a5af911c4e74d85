using System;

namespace MinigameEngine.Infrastructure.Executor.OnceExecute
{
    /// <summary>
    /// One run of one action of a round (a state change, a move, a sound...). MiniGameExecute starts the executes of a
    /// sequence together and goes on to the next sequence when the first of them is Done.
    /// </summary>
    public interface IOnceExecute : IDisposable
    {
        /// <summary>The first execute of its sequence: the one the sequence waits for.</summary>
        bool IsInitial { get; }

        /// <summary>The area a shared execute (a sound) lives in; null for an execute owned by its round.</summary>
        string SharedArea { get; }

        bool IsDone { get; }

        void Start();

        event EventHandler Done;
    }
}
