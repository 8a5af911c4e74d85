/*
 * Base for request commands that holds the game API and two sets of execution strategies, which
 * derived commands wrap around their API call.
 */
using SYDENOR.Common.Utils;

namespace BRITEVEX.Machines.Networking.API
{
	public class RequestCommandBase
	{
		protected readonly IGameApi GameApi;
		protected readonly IExecutionStrategies ExecutionStrategies;
		protected readonly MachinesExecutionStrategies MachinesExecutionStrategies;

		/// <summary>
		/// Protected, so only derived commands can supply these dependencies.
		/// </summary>
		protected RequestCommandBase(IGameApi gameApi, IExecutionStrategies executionStrategies, MachinesExecutionStrategies machinesExecutionStrategies)
		{
			GameApi = gameApi;
			ExecutionStrategies = executionStrategies;
			MachinesExecutionStrategies = machinesExecutionStrategies;
		}
	}
}
