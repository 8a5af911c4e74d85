/*
 * Runs the base spin request and turns a scatter result whose ScatterType is "FREE_SPINS" into a
 * free-spin start by clearing IsScatter and setting FreeSpins.IsBegin.
 */
using Newtonsoft.Json;
using ReelsEngine.ReelsSceneObjects.Data;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Shared.Common;
using System;
using System.Threading.Tasks;

namespace BRITEVEX.Machines.Slots.Games.Game312
{
    internal class GiantWolfGameStateMachineComponent : GameStateMachineComponent
    {
        public GiantWolfGameStateMachineComponent(Evtero.Game game, IGameApi gameApi, BetManager betManager, ExecutionStrategies executionStrategies, MachinesExecutionStrategies machinesExecutionStrategies, StartBonusGameComponent startBonusGameComponent, MachinesEventAggregator machinesEventAggregator) : base(game, gameApi, betManager, executionStrategies, machinesExecutionStrategies, startBonusGameComponent, machinesEventAggregator)
        {
        }

        public async override Task<SpinResponseEx> DoRequest()
        {
            var response = await base.DoRequest();
            // A null response, a non-scatter response and any other scatter type are returned
            // unchanged; the FREE_SPINS case expects FreeSpins to be populated.
            if (response != null && response.IsScatter)
            {
                switch (response.ScatterType)
                {
                    case "FREE_SPINS":
                        {
                            response.IsScatter = false;
                            response.FreeSpins.IsBegin = true;
                            break;
                        }
                }
            }
            return response;
        }
    }

}
