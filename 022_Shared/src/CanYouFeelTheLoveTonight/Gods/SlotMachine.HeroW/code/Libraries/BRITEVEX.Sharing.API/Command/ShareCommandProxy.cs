/*
 * Typed event-bus command proxy that takes ShareParams and yields a ShareResult. It adds nothing
 * to its base and only passes the bus service, binders, factory and proxy storage through to it.
 */
using System.Collections.Generic;
using EventBus;
using EventBus.Extensions.Commands;
using EventBus.Extensions.RemoteApi;

namespace BRITEVEX.Sharing.API.Command
{
    public class ShareCommandProxy : EventBusCommandsProxy<ShareResult, ShareParams>
    {
        public ShareCommandProxy(IEventBusService busService, IEnumerable<IEventBusCommandsBinder> bindings,
            IEventBusCommandsFactory factory, EventBusProxyStorage storage) : base(busService, bindings,
            factory, storage)
        {
        }
    }
}
