/*
 * Contract for adding and removing an Action callback, with one add form tied to a
 * CancellationToken.
 */
using System;
using System.Threading;

namespace BRITEVEX.RemoteResourcesExtensions.Assets
{
    public interface IAssetTagEvent
    {
        void Subscribe(Action action);
        void SubscribeWithCancellation(Action action, CancellationToken token);
        void Unsubscribe(Action action);
    }
}
