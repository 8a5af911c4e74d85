/*
 * Adjusts spin responses from the base request and resumes the state machine automatically in
 * recovery and gift-start states. DoRequest compares each new response with the state machine's
 * current one. A gift award that raises the free spin count is relabelled as a beginning of free
 * spins, not a scatter. OnStart and OnStop attach and detach the same three Resume handlers.
 */
using System;
using System.Threading.Tasks;
using Evtero.States;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Shared.Common;

namespace BRITEVEX.Machines.Slots.Games.Game10
{
	internal class DeepSeekGameStateMachineComponent : GameStateMachineComponent
	{
		public DeepSeekGameStateMachineComponent(Evtero.Game game, IGameApi gameApi, BetManager betManager,
			ExecutionStrategies executionStrategies, MachinesExecutionStrategies machinesExecutionStrategies,
			StartBonusGameComponent startBonusGameComponent, MachinesEventAggregator machinesEventAggregator) :
			base(game, gameApi, betManager, executionStrategies, machinesExecutionStrategies,
				startBonusGameComponent, machinesEventAggregator)
		{
		}

		/// <summary>
		/// Lets the override below run the inherited request logic without calling itself.
		/// </summary>
		private Task<SpinResponseEx> DoRequestEx()
		{
			return base.DoRequest();
		}

		public override async Task<SpinResponseEx> DoRequest()
		{
			var response = await DoRequestEx();
			// A null response is returned unchanged.
			if (response != null)
			{
				var curResponse = StateMachine.MakeRequest.CurrentResponse;

				// For example, a current count of 3 and a gift response of 8 make this a fresh
				// start of free spins, so the scatter flag is cleared.
				if (response.FreeSpins.IsGift && response.FreeSpins.Count > curResponse.FreeSpins.Count)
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
			// On entering any of these states, the machine resumes at once instead of waiting.
			StateMachine.FreeSpinRecovery.Entered += StateMachine.Resume;
            StateMachine.GiftSpinRecovery.Entered += StateMachine.Resume;
            StateMachine.BeginGiftSpins.Entered += StateMachine.Resume;
        }

		protected override void OnStop()
		{
            // Detaches the handlers in reverse order before base shutdown, so a later OnStart does
            // not add them a second time.
            StateMachine.BeginGiftSpins.Entered -= StateMachine.Resume;
			StateMachine.GiftSpinRecovery.Entered -= StateMachine.Resume;
			StateMachine.FreeSpinRecovery.Entered -= StateMachine.Resume;
            base.OnStop();

        }
    }
}
