/*
 * Disposable MGP connection contract. It connects for a game type with parameters, subscribes
 * handlers per message type, sends typed payloads and disconnects, with events for each connection
 * stage and for disposal.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace BRITEVEX.Mgp.Api.Service
{
    public interface IMgpService : IDisposable
    {
        event Action Connected;
        event Action ConnectionLost;
        event Action ConnectionResumed;
        event Action ConnectionRetried;
        event Action ConnectionInterrupted;
        event Action Disconnected;

        event Action Disposing;

        event Action<string> MessageReceived;

        Task<MgpConnectionResult> Connect(string gameType, Dictionary<string, object> parameters, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Subscribe takes the DTO Type to pair with a message type and gives handlers an object;
        /// SubscribeSimple's handler gets no payload; both return a subscription token.
        /// </summary>
        MgpSubscriptionToken Subscribe(Action<object> handler, string messageType, Type messageDtoType);

        MgpSubscriptionToken SubscribeSimple(Action handler, string messageType);

        Task Disconnect();

        Task Send<TPayload>(string messageId, TPayload messagePayload, CancellationToken cancellationToken = default(CancellationToken));
    }
}
