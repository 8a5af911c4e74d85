/*
 * Sends a start-game request for a game and contest, wrapped with a no-internet retry and an API
 * error strategy that both fall back to a cancelled result.
 */
using System.Threading;
using BRITEVEX.Machines.Networking.Common;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Utils;
using SYDENOR.Common.UI;
using Core.Utils;
using SYDENOR.Common.Utils;

namespace BRITEVEX.Machines.Networking.API
{
	public class StartGameRequestCommand : RequestCommandBase
	{
		public StartGameRequestCommand(IGameApi gameApi, IExecutionStrategies executionStrategies, MachinesExecutionStrategies machinesExecutionStrategies) : base(gameApi, executionStrategies, machinesExecutionStrategies)
		{
		}

		public System.Threading.Tasks.Task<MachinesRequestResult<StartGameResponseEx>> Execute(int gameId, long contestId, CancellationToken token, IViewContext viewContext)
		{
			// The token is not attached to the StartGame call itself; it is only handed to the two
			// strategies.
			return Exec.AsyncBlock(() =>
				GameApi.StartGame(gameId, contestId).AsMachinesRequestResult())
				.With(func => ExecutionStrategies.RetryIfNoInternetWithPopup(func, viewContext, MachinesRequestResult<StartGameResponseEx>.CancelledResult, token, null))
				.With(func => MachinesExecutionStrategies.ShowErrorOnApiResponseException(func, viewContext, MachinesRequestResult<StartGameResponseEx>.CancelledResult, token))
				.Build();
		}
	}
}
