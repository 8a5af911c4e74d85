/*
 * Marks a request command subscriber that is set up with Subscribe and, being IDisposable, torn
 * down with Dispose.
 */
using System;
using EventBus.Events.Data;

namespace BRITEVEX.EventBusExtensions.RequestCommands
{
    public interface IEventBusRequestCommandSubscriber : IDisposable
    {
        void Subscribe();
    }
}
