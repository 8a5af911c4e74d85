/*
 * Fetches the current game's feature info from the server and returns it, or returns null when the
 * request does not complete. DoRequest builds one async block around the API call and wraps it in
 * two execution strategies: RetryIfNoInternetWithPopup and ShowErrorOnApiResponseException. Both
 * strategies share the dispose token and use the same cancelled result as their fallback. A
 * cancelled result makes the component dispatch a bubbling OpenArenaEvent. A cancellation
 * exception ends the call quietly with null.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Core.Controllers.Infra.Events;
using Core.Utils;
using ReelsEngine.BaseGame.StateMachine.States;
using SYDENOR.Common.Utils;
using BRITEVEX.EventBusExtensions.Events;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Common;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Utils;

namespace BRITEVEX.Machines.Slots.Components.HigherMaxBet
{
    public class GameFeatureRequestor : SlotComponentBase, IGameFeatureRequestor
    {
        private readonly IGameApi _gameApi;
        private readonly IExecutionStrategies _executionStrategies;
        private readonly MachinesExecutionStrategies _machinesExecutionStrategies;
        
        public GameFeatureRequestor(IGameApi gameApi, IExecutionStrategies executionStrategies, MachinesExecutionStrategies machinesExecutionStrategies)
        {
            _gameApi = gameApi;
            _executionStrategies = executionStrategies;
            _machinesExecutionStrategies = machinesExecutionStrategies;
        }

        /// <summary>
        /// The caller gets the features only when the request completes, so it must handle null for
        /// both cancellation paths.
        /// </summary>
        public async Task<NreGameFeaturesInfo> DoRequest()
        {
            NreGameFeaturesInfo result = null;

            try
            {
                // The API call is bound to DisposeToken, so disposing the component cancels it.
                // Each With wraps the function built so far, and both strategies fall back to
                // CancelledResult.
                var machinesRequestResult = await Exec
                    .AsyncBlock(
                        () => _gameApi.UpdateMachineFeatures(GameId).WithCancellation(DisposeToken)
                            .AsMachinesRequestResult())
                    .With(func => _executionStrategies.RetryIfNoInternetWithPopup(func, ViewContext, MachinesRequestResult<NreGameFeaturesInfo>.CancelledResult, DisposeToken))
                    .With(func => _machinesExecutionStrategies.ShowErrorOnApiResponseException(func,ViewContext, MachinesRequestResult<NreGameFeaturesInfo>.CancelledResult, DisposeToken))
                    .Build();
            
                if (machinesRequestResult.IsCompleted)
                {
                    result = machinesRequestResult.Result;
                }
                else if (machinesRequestResult.IsCancelled)
                {
                    // On a cancelled result, OpenArenaEvent.Default is bubbled up before null is
                    // returned.
                    DispatchBubblingEvent(OpenArenaEvent.Default);
                }

                return result;
            }
            catch (OperationCanceledException)
            {
                // Token cancellation arrives as an exception rather than a cancelled result.
                // Because result is only assigned after the await, it is still null here.
                return result;
            }
        }
    }
}
