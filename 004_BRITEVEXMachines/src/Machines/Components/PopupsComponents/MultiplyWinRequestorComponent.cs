/*
 * Wraps the three multiply-win server calls for the current game (start, select and collect) in
 * one shared execution pipeline. Each call is bound to the component's StopToken. It is wrapped
 * first by the no-internet retry strategy with a popup, then by the strategy that shows an error
 * on API response exceptions. Each request returns the server's response, or null when the
 * pipeline reports cancellation or an OperationCanceledException escapes, so every caller has to
 * handle a null result.
 */
using System;
using System.Threading.Tasks;
using Autofac;
using Core.Controllers.Infra.Events;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Shared.Common;
using Evtero.Ext;
using BRITEVEX.Machines.Controllers.Events;

namespace BRITEVEX.Machines.Slots.Components.PopupsComponents
{
    public class MultiplyWinRequestorComponent : SlotComponentBase
    {
        /// <summary>
        /// Gives the multiply-win endpoints used by all three requests, each keyed by the
        /// component's GameId.
        /// </summary>
        private readonly IGameApi _gameApi;
        private readonly ExecutionStrategies _executionStrategies;
        private readonly MachinesExecutionStrategies _machinesExecutionStrategies;

        public MultiplyWinRequestorComponent(IGameApi gameApi, ExecutionStrategies executionStrategies, MachinesExecutionStrategies machinesExecutionStrategies)
        {
            _gameApi = gameApi;
            _executionStrategies = executionStrategies;
            _machinesExecutionStrategies = machinesExecutionStrategies;
        }

        public async Task<MultiplyWinResponse> DoStartRequest()
        {
            try
            {
                // The wrappers are applied in order, so the error-display strategy wraps the retry
                // strategy, and each one receives its own fresh empty OperationResult.
                var operationResult = await Exec
                    .AsyncBlock(async () => await _gameApi.MultiplyWinStart(GameId).WithCancellation(StopToken).AsOperationResult())
                    .With(func => _executionStrategies.RetryIfNoInternetWithPopup(func, GlobalViewContext, new OperationResult<MultiplyWinResponse>(), StopToken))
                    .With(func => _machinesExecutionStrategies.ShowErrorOnApiResponseException(func, GlobalViewContext, new OperationResult<MultiplyWinResponse>(), StopToken))
                    .Build();

                // A cancelled result carries no response, so the component bubbles
                // BackToArenaEvent up to its parents and returns null.
                if (operationResult.IsCancelled)
                {
                    DispatchBubblingEvent(BackToArenaEvent.Default);
                    return null;
                }

                return operationResult.Result;
            }
            catch (OperationCanceledException)
            {
                return null;
            }
        }

        /// <summary>
        /// Passes userSelection to MultiplyWinSelect unchanged and handles cancellation and errors
        /// exactly as DoStartRequest does.
        /// </summary>
        public async Task<MultiplyWinResponse> DoNextRequest(int userSelection)
        {
            try
            {
                var operationResult = await Exec
                    .AsyncBlock(async () => await _gameApi.MultiplyWinSelect(GameId, userSelection).WithCancellation(StopToken).AsOperationResult())
                    .With(func => _executionStrategies.RetryIfNoInternetWithPopup(func, GlobalViewContext, new OperationResult<MultiplyWinResponse>(), StopToken))
                    .With(func => _machinesExecutionStrategies.ShowErrorOnApiResponseException(func, GlobalViewContext, new OperationResult<MultiplyWinResponse>(), StopToken))
                    .Build();

                if (operationResult.IsCancelled)
                {
                    DispatchBubblingEvent(BackToArenaEvent.Default);
                    return null;
                }

                return operationResult.Result;
            }
            catch (OperationCanceledException)
            {
                return null;
            }
        }

        /// <summary>
        /// Ends the multiply-win round through MultiplyWinCollect, with the same null-on-cancel
        /// behaviour as the other two requests.
        /// </summary>
        public async Task<MultiplyWinResponse> DoCollectRequest()
        {
            try
            {
                var operationResult = await Exec
                    .AsyncBlock(async () => await _gameApi.MultiplyWinCollect(GameId).WithCancellation(StopToken).AsOperationResult())
                    .With(func => _executionStrategies.RetryIfNoInternetWithPopup(func, GlobalViewContext, new OperationResult<MultiplyWinResponse>(), StopToken))
                    .With(func => _machinesExecutionStrategies.ShowErrorOnApiResponseException(func, GlobalViewContext, new OperationResult<MultiplyWinResponse>(), StopToken))
                    .Build();

                if (operationResult.IsCancelled)
                {
                    DispatchBubblingEvent(BackToArenaEvent.Default);
                    return null;
                }

                return operationResult.Result;
            }
            catch (OperationCanceledException)
            {
                return null;
            }
        }
    }
}
