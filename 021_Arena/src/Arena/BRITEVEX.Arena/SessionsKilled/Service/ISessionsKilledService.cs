/*
 * Disposable service that raises an event carrying a message string when sessions are killed.
 */
namespace BRITEVEX.Arena.SessionsKilled.Service
{
    using System;

    public interface ISessionsKilledService : IDisposable
    {
        event Action<string> SessionsKilledMessageReceived;
    }
}
