/*
 * When the state machine enters EndOfFreeSpins, this asks the game API to start the game again. If
 * the answer carries respins, they are written into the response that the state machine handed to
 * the handler. The StartGame call is wrapped in a retry-if-no-internet policy and then in an
 * error-popup policy. Both get the global view context, a fresh empty OperationResult and the
 * component's StopToken. A failed, empty or respin-free result leaves the response unchanged.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Evtero.States;
using ReelsEngine.BaseGame.StateMachine.States;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Shared.Common;

namespace BRITEVEX.Machines.Slots.RespinsSlot
{
    class RespinsRequestorComponent : SlotComponentBase
    {
        private readonly IGameApi _gameApi;
        private readonly ExecutionStrategies _executionStrategies;
        private readonly MachinesExecutionStrategies _machinesExecutionStrategies;

        public RespinsRequestorComponent(IGameApi gameApi,
            ExecutionStrategies executionStrategies,
            MachinesExecutionStrategies machinesExecutionStrategies)
        {
            _gameApi = gameApi;
            _executionStrategies = executionStrategies;
            _machinesExecutionStrategies = machinesExecutionStrategies;
        }

        protected override void OnStart()
        {
            StateMachine.EndOfFreeSpins.ParamedEntered += OnEndOfFreeSpinsEntered;
        }

        protected override void OnStop()
        {
            StateMachine.EndOfFreeSpins.ParamedEntered -= OnEndOfFreeSpinsEntered;
        }

        /// <summary>
        /// Because the handler is async void, it returns to the state machine at the first await,
        /// so the response fields are written only after the request finishes. The previous
        /// response is not used.
        /// </summary>
        protected async void OnEndOfFreeSpinsEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            var result = await Exec.AsyncBlock<OperationResult<StartGameResponseEx>>(ExecuteStartGame)
                .With<Func<Task<OperationResult<StartGameResponseEx>>>, Task<OperationResult<StartGameResponseEx>>>(
                    ExecuteRetryPolicy)
                .With<Func<Task<OperationResult<StartGameResponseEx>>>, Task<OperationResult<StartGameResponseEx>>>(
                    ExecutePolicy)
                .Build();

            // For example, RespinCount 3 copies the new reels, the restored icon indexes and the
            // count. A count of 0, a null payload or an incomplete result returns early.
            if (!result.IsCompleted || result.Result == null || result.Result.RespinCount <= 0) return;

            current.ViewReels = result.Result.ViewReels;
            current.RestoredIconsIndexes = result.Result.RestoredIconsIndexes;
            current.RespinCount = result.Result.RespinCount;
        }

        private Task<OperationResult<StartGameResponseEx>> ExecutePolicy(
            Func<Task<OperationResult<StartGameResponseEx>>> func)
        {
            return _machinesExecutionStrategies.ShowErrorOnApiResponseException<OperationResult<StartGameResponseEx>>
                (func,
                    GlobalViewContext, new OperationResult<StartGameResponseEx>(), StopToken);
        }

        private Task<OperationResult<StartGameResponseEx>> ExecuteRetryPolicy(
            Func<Task<OperationResult<StartGameResponseEx>>> retryable)
        {
            return _executionStrategies.RetryIfNoInternetWithPopup<OperationResult<StartGameResponseEx>>(retryable,
                GlobalViewContext,
                new OperationResult<StartGameResponseEx>(), StopToken);
        }

        /// <summary>
        /// Uses GameId and ContestId from the base component and turns the API task into an
        /// OperationResult task.
        /// </summary>
        private Task<OperationResult<StartGameResponseEx>> ExecuteStartGame()
        {
            var result = _gameApi.StartGame(GameId, ContestId).AsOperationResult();
            return result;
        }
    }
}
