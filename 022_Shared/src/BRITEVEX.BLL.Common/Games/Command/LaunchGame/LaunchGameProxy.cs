/*
 * Event-bus command proxy typed on object and LaunchGameParams; it adds no members of its own and
 * passes the bus service, binders, factory and proxy storage to its base.
 */
using EventBus;
using EventBus.Extensions.Commands;
using EventBus.Extensions.RemoteApi;
using System.Collections.Generic;

namespace BRITEVEX.Games.API.Command.LaunchGame
{
    public class LaunchGameProxy : EventBusCommandsProxy<object, LaunchGameParams>
    {
        public LaunchGameProxy(IEventBusService busService, IEnumerable<IEventBusCommandsBinder> bindings, IEventBusCommandsFactory factory, EventBusProxyStorage storage) : base(busService,
            bindings, factory, storage)
        {
        }
    }
}
