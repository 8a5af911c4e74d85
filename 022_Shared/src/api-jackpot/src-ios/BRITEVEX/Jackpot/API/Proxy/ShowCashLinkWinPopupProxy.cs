/*
 * Event bus command proxy typed by an OperationResult of double and the cash link win popup
 * parameters. Its constructor only passes the dependencies on to the EventBusCommandsProxy base.
 */
using System.Collections.Generic;
using Core;
using SYDENOR.Common.UI;
using EventBus;
using EventBus.Extensions.Commands;
using EventBus.Extensions.RemoteApi;
using BRITEVEX.Jackpot.API.Parameters;

namespace BRITEVEX.Jackpot.API.Proxy
{
	public class ShowCashLinkWinPopupProxy : EventBusCommandsProxy<OperationResult<double>, ShowCashLinkWinPopupCommandParameters>
	{
		public ShowCashLinkWinPopupProxy(IEventBusService busService, IEnumerable<IEventBusCommandsBinder> bindings, IEventBusCommandsFactory factory, EventBusProxyStorage storage) : base(busService, bindings, factory, storage)
		{
		}
	}
}
