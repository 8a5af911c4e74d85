/*
 * Disposable messenger contract that also accepts externally supplied JSON-payload messages.
 */
using System;
using Messaging;

namespace BRITEVEX.Messaging.Fallback
{
    public interface IFallbackMessenger : IMessenger, IDisposable
    {
        void AddExternalMessage(Message<JsonPayload> message);

        void TryProceed();
    }
}
