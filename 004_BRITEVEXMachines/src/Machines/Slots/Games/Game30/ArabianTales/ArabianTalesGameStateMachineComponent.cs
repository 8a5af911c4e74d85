/*
 * Changes the base spin flow for Arabian Tales in two ways. A gift of more free spins is turned
 * from a scatter into a free-spin start. The gift-spin and recovery states resume the machine on
 * entry instead of pausing there.
 */
using System;
using System.Threading.Tasks;
using Evtero;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine.Systems;
using BRITEVEX.Machines.UI.Controls;
using BRITEVEX.Machines.Utils;
using BRITEVEX.Shared.Api.Player;
using BRITEVEX.Shared.API.Model.Game;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Events;

namespace BRITEVEX.Machines.Slots.Games.Game30
{
    class ArabianTalesGameStateMachineComponent : GameStateMachineComponent
    {
        public ArabianTalesGameStateMachineComponent(Game game, IGameApi gameApi, BetManager betManager, 
            ExecutionStrategies executionStrategies, MachinesExecutionStrategies machinesExecutionStrategies, 
            StartBonusGameComponent startBonusGameComponent, MachinesEventAggregator machinesEventAggregator)
            : base(game, gameApi, betManager, executionStrategies, machinesExecutionStrategies, startBonusGameComponent, machinesEventAggregator)
        {
        }

        /// <summary>
        /// Example: the current response holds 0 free spins and the new gift response holds 10, so
        /// IsScatter is cleared and FreeSpins.IsBegin is set. A gift that does not raise the count
        /// is left unchanged.
        /// </summary>
        public override async Task<SpinResponseEx> DoRequest()
        {
            SpinResponseEx response = await base.DoRequest();

            // A null response means the base request was cancelled, so nothing is compared.
            if (response != null)
            {
                var currentResponse = StateMachine.MakeRequest.CurrentResponse;
                if (response.FreeSpins.IsGift && response.FreeSpins.Count > currentResponse.FreeSpins.Count)
                {
                    response.IsScatter = false;
                    response.FreeSpins.IsBegin = true;
                }
            }
            return response;
        }

        protected override void OnStart()
        {
            base.OnStart();

            // Resume is attached in OnStart and detached in OnStop. Because both use the same
            // method group, the -= calls remove these exact handlers.
            StateMachine.BeginGiftSpins.Entered += StateMachine.Resume;
            StateMachine.FreeSpinRecovery.Entered += StateMachine.Resume;
            StateMachine.GiftSpinRecovery.Entered += StateMachine.Resume;
        }

        protected override void OnStop()
        {
            StateMachine.BeginGiftSpins.Entered -= StateMachine.Resume;
            StateMachine.FreeSpinRecovery.Entered -= StateMachine.Resume;
            StateMachine.GiftSpinRecovery.Entered -= StateMachine.Resume;

            base.OnStop();
        }
    }
}
