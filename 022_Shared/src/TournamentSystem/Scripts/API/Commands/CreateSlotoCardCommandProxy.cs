/*
 * Event-bus command proxy that takes CreateSlotoCardsParams and answers with
 * CreateSlotoCardsResponse. Its constructor only passes the bus service, binders, factory and
 * storage on to the base proxy.
 */
using System.Collections.Generic;
using EventBus;
using EventBus.Extensions.Commands;
using EventBus.Extensions.RemoteApi;
using BRITEVEX.SlotoCards.API.Commands.Params;

namespace BRITEVEX.SlotoCards.API.Commands
{
	public class CreateSlotoCardCommandProxy : EventBusCommandsProxy<CreateSlotoCardsResponse, CreateSlotoCardsParams>
	{
		public CreateSlotoCardCommandProxy(IEventBusService busService,
		                                   IEnumerable<IEventBusCommandsBinder> bindings,
		                                   IEventBusCommandsFactory factory,
		                                   EventBusProxyStorage storage) : base(busService, bindings, factory, storage)
		{
		}
	}
}
