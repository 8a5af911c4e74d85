/*
 * Requests the result of a scatter minigame pick from the game API for the selected index and
 * returns it to the caller. The call is bound to StopToken and wrapped in three strategies: a
 * retry with a popup when there is no connection, an error for a bonus that was already played,
 * and a general API error. Each strategy is given its own fallback result. A cancelled outcome
 * sends the player back to the arena.
 */
using System;
using System.Threading.Tasks;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Shared.API.Model.Game;
using BRITEVEX.Shared.Common;
using BRITEVEX.Machines.Slots.Components.Infra;

namespace BRITEVEX.Machines.Slots.Components
{
    public partial class ScatterMinigameRequestorComponent : SlotComponentBase, IScatterMinigameRequestor
    {
        private readonly IGameApi _gameApi;
        private readonly ExecutionStrategies _executionStrategies;
        private readonly MachinesExecutionStrategies _machinesExecutionStrategies;

        public ScatterMinigameRequestorComponent(IGameApi gameApi, ExecutionStrategies executionStrategies, MachinesExecutionStrategies machinesExecutionStrategies)
        {
            _gameApi = gameApi;
            _executionStrategies = executionStrategies;
            _machinesExecutionStrategies = machinesExecutionStrategies;
        }

        public Task<SpinMiniGameWinResponse> DoRequest(int selectedIndex = 0)
        {
            // Public requests never carry a cheat, and selectedIndex defaults to 0.
            return Request(selectedIndex, SpinCheat.None);
        }

        private async Task<SpinMiniGameWinResponse> Request(int selectedIndex, SpinCheat cheat)
        {
            try
            {
                var result = await Exec
                    .AsyncBlock(() => _gameApi.SpinMiniGameWin(GameId, cheat, selectedIndex).WithCancellation(StopToken).AsOperationResult())
                    .With(func => _executionStrategies.RetryIfNoInternetWithPopup(func, GlobalViewContext, new OperationResult<SpinMiniGameWinResponse>(), StopToken))
                    .With(func => _machinesExecutionStrategies.ShowErrorOnBonusAlreadyPlayedResponseException(func, ViewContext, new OperationResult<SpinMiniGameWinResponse>(default(SpinMiniGameWinResponse)), StopToken))
                    .With(func => _machinesExecutionStrategies.ShowErrorOnApiResponseException(func, GlobalViewContext, new OperationResult<SpinMiniGameWinResponse>(), StopToken))
                    .Build();

                // A cancelled OperationResult, unlike a thrown cancellation, also dispatches
                // BackToArenaEvent; both paths return default, so callers must expect a default
                // response.
                if (result.IsCancelled)
                {
                    DispatchBubblingEvent(BackToArenaEvent.Default);
                    return default(SpinMiniGameWinResponse);
                }

                return result.Result;
            }
            catch (OperationCanceledException)
            {
                return default(SpinMiniGameWinResponse);
            }
        }
    }
}
