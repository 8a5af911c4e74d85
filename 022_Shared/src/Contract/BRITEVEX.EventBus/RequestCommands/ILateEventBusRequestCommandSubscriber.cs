/*
 * Mirrors IEventBusRequestCommandSubscriber as a distinct type, so the two kinds can be told apart
 * by type while both subscribe and dispose the same way.
 */
using System;
using EventBus.Events.Data;

namespace BRITEVEX.EventBusExtensions.RequestCommands
{
    public interface ILateEventBusRequestCommandSubscriber : IDisposable
    {
        void Subscribe();
    }
}
