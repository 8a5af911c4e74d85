/*
 * Source of command bindings that subscribes them all on BindAll and removes them on Dispose.
 */
using System;
using System.Collections.Generic;

namespace EventBus.Extensions.Commands
{
    public interface IEventBusCommandsBinder : IDisposable
    {
        IEnumerable<CommandBinding> Bindings { get; }

        void BindAll();
    }
}
