/*
 * Event bus command proxy typed by object and RestoreJackpotParams. Its constructor only passes
 * the dependencies on to the EventBusCommandsProxy base.
 */
using System.Collections.Generic;
using EventBus;
using EventBus.Extensions.Commands;
using EventBus.Extensions.RemoteApi;
using BRITEVEX.Jackpot.API.Parameters;

namespace BRITEVEX.Jackpot.API.Proxy
{
	public class RestoreJackpotProxy:EventBusCommandsProxy<object, RestoreJackpotParams>
	{
		public RestoreJackpotProxy(IEventBusService busService, IEnumerable<IEventBusCommandsBinder> bindings, IEventBusCommandsFactory factory, EventBusProxyStorage storage) : base(busService, bindings, factory, storage)
		{
		}
	}
}
