/*
 * Specializes the event-bus commands proxy for object arguments and ChoosePromoContext. It passes
 * the bus service, binders, factory and storage straight to the base class and adds no members of
 * its own.
 */
using System.Collections.Generic;
using EventBus;
using EventBus.Extensions.Commands;
using EventBus.Extensions.RemoteApi;

namespace BRITEVEX.ChoosePromo.API
{
    public class ChoosePromoShowCommandsProxy : EventBusCommandsProxy<object, ChoosePromoContext>
    {
        public ChoosePromoShowCommandsProxy(
            IEventBusService busService,
            IEnumerable<IEventBusCommandsBinder> bindings,
            IEventBusCommandsFactory factory,
            EventBusProxyStorage storage)
            : base(busService, bindings, factory, storage)
        {
        }
    }
}
