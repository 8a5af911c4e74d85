/*
 * Extends the spin request. After the base request completes, and only during gift free spins, it
 * copies the scatter flag from the response's user bet onto the response. Later code reading
 * IsScatter then sees the server's value.
 */
using System;
using System.Threading.Tasks;
using Evtero;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Shared.Common;

namespace BRITEVEX.Machines.Slots.Games.Game270
{
	internal class MadeOfLuckGameStateMachineComponent : GameStateMachineComponent
	{
		public MadeOfLuckGameStateMachineComponent(Game game, IGameApi gameApi, BetManager betManager, ExecutionStrategies executionStrategies,
			MachinesExecutionStrategies machinesExecutionStrategies, StartBonusGameComponent startBonusGameComponent, MachinesEventAggregator machinesEventAggregator)
			: base(game, gameApi, betManager, executionStrategies, machinesExecutionStrategies, startBonusGameComponent, machinesEventAggregator)
		{
		}

		public override async Task<SpinResponseEx> DoRequest()
		{
			var response = await base.DoRequest();
			// A null response from the base request is returned unchanged.
			if (response != null)
			{
				if (GameEnvironment.SlotState.IsGiftFreeSpins)
				{
					response.IsScatter = response.AsOre().user_bet.is_scatter;
				}
			}
			return response;
		}
	}
}
