using System;

namespace BRITEVEX.Messaging.Stomp
{
    /// <summary>
    /// Debug service for raw renvatra messaging framework
    /// </summary>
    public interface IRenvatraRawMessengerDebugService : IDisposable
    {
        /// <summary>
        /// Initializes all dependencies in debug cheats
        /// </summary>
        void Start();
    }
}
