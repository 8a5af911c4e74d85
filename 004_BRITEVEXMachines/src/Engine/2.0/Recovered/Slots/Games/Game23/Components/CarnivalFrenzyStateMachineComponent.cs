/*
 * Adjusts each spin response after the base request: when free spins begin or are gifted, it sets
 * IsScatter from the raw response, which ScatterMinigameComponent reads through IsScatterMiniGame.
 */
using Evtero;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Shared.API.Model.Game;
using BRITEVEX.Shared.Common;
using System;
using System.Threading.Tasks;

namespace BRITEVEX.Machines.Slots.Games.Game23
{
    class CarnivalFrenzyStateMachineComponent : GameStateMachineComponent
    {
        public CarnivalFrenzyStateMachineComponent(Game game, IGameApi gameApi, BetManager betManager, ExecutionStrategies executionStrategies, MachinesExecutionStrategies machinesExecutionStrategies, StartBonusGameComponent startBonusGameComponent, MachinesEventAggregator machinesEventAggregator)
            : base(game, gameApi, betManager, executionStrategies, machinesExecutionStrategies, startBonusGameComponent, machinesEventAggregator) { }

        public override async Task<SpinResponseEx> DoRequest()
        {
            SpinResponseEx spinResponseEx = await base.DoRequest();
            // Null responses, and responses that neither begin nor gift free spins, are returned
            // unchanged.
            if (spinResponseEx != null && (spinResponseEx.FreeSpins.IsBegin || spinResponseEx.FreeSpins.IsGift))
            {
                // The as-cast gives null when the raw response is not a SpinResponse, and
                // IsScatter is then left as it is.
                SpinResponse spinResponse = spinResponseEx.RawResponse as SpinResponse;
                if (spinResponse != null && spinResponse.user_bet != null)
                {
                    // Either flag is enough: with is_scatter false and IsMiniBonus true, IsScatter
                    // becomes true.
                    spinResponseEx.IsScatter = spinResponse.user_bet.is_scatter || spinResponseEx.IsMiniBonus;
                }
            }
            return spinResponseEx;
        }
    }
}
