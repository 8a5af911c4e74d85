/*
 * Restarts play when free spins end. The handler is subscribed to the slot state's StopFreeSpins
 * event in OnStart and removed in OnStop, so it only runs between the two. It requests a new game
 * start from the API under retry and error strategies. It then folds any previously collapsed
 * icons into an extra win line and pushes the initial reels into the FreeFall reels engine.
 * Finally it starts the game state machine with the start response.
 */
using System.Collections.Generic;
using System.Linq;
using ReelsEngine.BaseGame.ReelNetAPI;
using Core.Controllers.Infra.Events;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.FreeFallSlot.Engine;
using BRITEVEX.Shared.Common;

namespace BRITEVEX.Machines.Slots.FreeFallSlot.Components
{
    internal class StartGameRequestorComponent : SlotComponentBase
    {
        private readonly IGameApi _gameApi;
        private readonly ExecutionStrategies _executionStrategies;
        private readonly MachinesExecutionStrategies _machinesExecutionStrategies;

        public StartGameRequestorComponent(IGameApi gameApi, ExecutionStrategies executionStrategies, MachinesExecutionStrategies machinesExecutionStrategies)
        {
            _gameApi = gameApi;
            _executionStrategies = executionStrategies;
            _machinesExecutionStrategies = machinesExecutionStrategies;
        }

        protected override void OnStart()
        {
            GameEnvironment.SlotState.StopFreeSpins += OnEndOfFreeSpinsEntered;
        }

        protected override void OnStop()
        {
            GameEnvironment.SlotState.StopFreeSpins -= OnEndOfFreeSpinsEntered;
        }

        /// <summary>
        /// The handler is async void because it is an event handler. The spinResponseEx argument is
        /// not read.
        /// </summary>
        private async void OnEndOfFreeSpinsEntered(SpinResponseEx spinResponseEx)
        {
            // The start request is wrapped first in a retry-with-popup strategy for lost
            // connectivity and then in an API-error popup strategy. Both strategies get the stop
            // token.
            var operationResult = await Exec
                    .AsyncBlock(() => _gameApi.StartGame(GameId, ContestId).AsOperationResult())
                    .With(f => _executionStrategies.RetryIfNoInternetWithPopup(f, GlobalViewContext, new OperationResult<StartGameResponseEx>(), StopToken, null))
                    .With(f => _machinesExecutionStrategies.ShowErrorOnApiResponseException(f, GlobalViewContext, new OperationResult<StartGameResponseEx>(), StopToken))
                    .Build();

            // A cancelled operation sends the player back to the arena and leaves the reels and
            // state machine untouched.
            if (operationResult.IsCancelled)
            {
                DispatchBubblingEvent(BackToArenaEvent.Default);
                return;
            }

            var collapsedIcons = operationResult.Result.PreviousCollapsedIcons;

            // Collapsed icons from the previous game become one extra win line built from their
            // reel positions. For example, icons at positions 2, 5 and 7 add a line with
            // IconsIndexes [2, 5, 7]. A null or empty array leaves WinLines unchanged.
            if (collapsedIcons != null && collapsedIcons.Length > 0)
            {
                var indexes = collapsedIcons.Select(p => p.positionOnReel);
                var line = new Line { IconsIndexes = new List<int>(indexes) };
                operationResult.Result.WinLines.Add(line);
            }

            var ffReelsEngine = GameEnvironment.ReelEngine as FreeFallReelsEngine;
            var initialReel = operationResult.Result.InitialReels;
            // The reels are forced to the server's initial layout before DoStart, so the state
            // machine begins from those reels. Select plus ToList passes the engine a new list.
            ffReelsEngine.ForceUpdate(initialReel.Select(p => p).ToList());


            GameEnvironment.GameStateMachine.DoStart(operationResult.Result);
        }
    }
}
