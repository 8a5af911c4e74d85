/*
 * Sends a mini-game spin-win request for the selected index under a cancellation token and turns
 * the reply into a MachinesRequestResult. The call is wrapped with strategies for no-internet
 * retry, multisession errors, bonus-already-played errors and general API errors.
 */
using System.Threading;
using BRITEVEX.Machines.Networking.Common;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Utils;
using SYDENOR.Common.Model.Game;
using SYDENOR.Common.UI;
using Core.Utils;
using SYDENOR.Common.Utils;

namespace BRITEVEX.Machines.Networking.API
{
	public class ScatterRequestCommand : RequestCommandBase
	{
		public ScatterRequestCommand(IGameApi gameApi, IExecutionStrategies executionStrategies, MachinesExecutionStrategies machinesExecutionStrategies) : base(
			gameApi, executionStrategies, machinesExecutionStrategies)
		{
		}

		public System.Threading.Tasks.Task<MachinesRequestResult<SpinMiniGameWinResponse>> Execute(int selectedIndex, int gameId, CancellationToken token, IViewContext viewContext, SpinCheat cheat = SpinCheat.None)
		{
			// Only the bonus-already-played strategy falls back to InvalidResult; every other
			// strategy falls back to CancelledResult. The token is applied both to the API call
			// through WithCancellation and to each strategy.
			return Exec.AsyncBlock(() =>
				GameApi.SpinMiniGameWin(gameId, cheat, selectedIndex).WithCancellation(token).AsMachinesRequestResult())
				.With(func => ExecutionStrategies.RetryIfNoInternetWithPopup(func, viewContext, MachinesRequestResult<SpinMiniGameWinResponse>.CancelledResult, token, null))
				.With(func => MachinesExecutionStrategies.ShowErrorOnMultisessionResponseException(func, viewContext, MachinesRequestResult<SpinMiniGameWinResponse>.CancelledResult, token))
				.With(func => MachinesExecutionStrategies.ShowErrorOnBonusAlreadyPlayedResponseException(func, viewContext, MachinesRequestResult<SpinMiniGameWinResponse>.InvalidResult, token))
				.With(func => MachinesExecutionStrategies.ShowErrorOnApiResponseException(func, viewContext, MachinesRequestResult<SpinMiniGameWinResponse>.CancelledResult, token))
				.Build();
		}
	}
}
