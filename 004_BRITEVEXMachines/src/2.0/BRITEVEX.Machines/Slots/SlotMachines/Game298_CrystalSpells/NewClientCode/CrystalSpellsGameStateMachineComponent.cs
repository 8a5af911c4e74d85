/*
 * Sends the spin request with the current bet, multiplier, lines and total bet, wrapped in
 * cancellation and error-handling strategies. It returns the response, or null when the spin was
 * stopped or cancelled, so callers must handle null.
 */
using System.Threading.Tasks;
using Evtero;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.FreeFallSlot.Components;
using BRITEVEX.Shared.API.Model.Game;

namespace BRITEVEX.Machines.Slots.Games.Game298
{
    internal class CrystalSpellsGameStateMachineComponent : GameStateMachineComponent
    {
        public CrystalSpellsGameStateMachineComponent(Game game,
            Networking.API.IGameApi gameApi,
            BetManager betManager, 
            Shared.Common.ExecutionStrategies executionStrategies,
            MachinesExecutionStrategies machinesExecutionStrategies, 
            BRITEVEX.Machines.Slots.Components.StartBonusGameComponent startBonusGameComponent,
            MachinesEventAggregator machinesEventAggregator) : base(game, gameApi, betManager, executionStrategies,
            machinesExecutionStrategies, startBonusGameComponent, machinesEventAggregator)
        {
        }

        public override async Task<SpinResponseEx> DoRequest()
        {
            // The cheat is read and reset before the call, so a selected cheat applies to one spin
            // only, even if the request then fails.
            SpinCheat cheat = _cheatArea.Cheat;
            _cheatArea.Cheat = SpinCheat.None;
            OperationResult<SpinResponseEx> result;
            try
            {
                // The strategies wrap the call in this order: retry with a popup when there is no
                // internet, then show errors for bonus and API response exceptions. Each strategy
                // gets an empty result and the stop token.
                result = await Exec.AsyncBlock(() => _gameApi.Spin(GameId, _betManager.CurrentBet.Id, _betManager.CurrentBet.Value,
                            _betManager.CurrentMultiplier.Id, _betManager.CurrentMultiplier.Value, _betManager.CurrentLines,
                            _betManager.TotalBet, cheat, null)
                        .WithCancellation(StopToken)
                        .AsOperationResult())
                    .With(func => _executionStrategies.RetryIfNoInternetWithPopup(func, ViewContext, new OperationResult<SpinResponseEx>(), StopToken, null))
                    .With(func => _machinesExecutionStrategies.ShowErrorOnBonusResponseException(func, ViewContext, new OperationResult<SpinResponseEx>(), StopToken))
                    .With(func => _machinesExecutionStrategies.ShowErrorOnApiResponseException(func, ViewContext, new OperationResult<SpinResponseEx>(), StopToken))
                    .Build();
            }
            catch (System.OperationCanceledException)
            {
                return null;
            }

            // A cancelled result, unlike a thrown cancellation, also sends the player back to the
            // arena.
            if (result.IsCancelled)
            {
                DispatchBubblingEvent(BackToArenaEvent.Default);
                return null;
            }

            return result.Result;
        }
    }
}
