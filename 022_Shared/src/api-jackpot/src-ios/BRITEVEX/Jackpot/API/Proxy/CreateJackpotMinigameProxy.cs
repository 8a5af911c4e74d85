/*
 * Event bus command proxy typed by the minigame creation parameters and by a tuple of the pending
 * creation task with its jackpot kind. The constructor only forwards its dependencies, so all
 * behaviour comes from the EventBusCommandsProxy base.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Core;
using EventBus;
using EventBus.Extensions.Commands;
using EventBus.Extensions.RemoteApi;
using BRITEVEX.Jackpot.API.Dto;
using BRITEVEX.Jackpot.API.Model;
using BRITEVEX.Jackpot.API.Parameters;

namespace BRITEVEX.Jackpot.API.Proxy
{
	public class CreateJackpotMinigameProxy : EventBusCommandsProxy<System.Tuple<Task<JackpotCreateMinigameResponse>, JackpotKind>, CreateJackpotMinigameCommandParameters>
	{
		public CreateJackpotMinigameProxy(IEventBusService busService, IEnumerable<IEventBusCommandsBinder> bindings, IEventBusCommandsFactory factory, EventBusProxyStorage storage) : base(busService, bindings, factory, storage)
		{
		}
	}
}
