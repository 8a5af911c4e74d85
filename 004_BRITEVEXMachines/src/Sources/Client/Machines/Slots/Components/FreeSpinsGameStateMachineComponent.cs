/*
 * A free-spin state-machine component. After each spin request, a gift response that raises the
 * free-spin count becomes the start of a new free-spin round. While the component is started,
 * entering the free-spin recovery, gift-spin recovery or begin-gift-spins state resumes the
 * machine at once.
 */
using System.Threading.Tasks;
using ReelsEngine.BaseGame.StateMachine;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.FeatureManager.Components;

namespace BRITEVEX.Machines.Slots.Components
{
	class FreeSpinsGameStateMachineComponent : GameStateMachineComponent
	{
		public FreeSpinsGameStateMachineComponent(ServiceComponentsHolder serviceComponentsHolder, ICommandFactory commandFactory, FeatureManagerComponent featureManagerComponent)
			:base(serviceComponentsHolder, commandFactory, featureManagerComponent)
		{	
		}

		public override async Task<SpinResponseEx> DoRequest()
		{
			SpinResponseEx rsp = await base.DoRequest();

			if (rsp != null)
			{
				SpinResponseEx prevRsp = StateMachine.MakeRequest.CurrentResponse;
				// The new count is compared with the count in MakeRequest.CurrentResponse. For
				// example, a gift response of 8 against a previous 3 clears IsScatter and sets
				// IsBegin.
				if (rsp.FreeSpins.IsGift && rsp.FreeSpins.Count > prevRsp.FreeSpins.Count)
				{
					rsp.IsScatter = false;
					rsp.FreeSpins.IsBegin = true;
				}

			}

			return rsp;
		}

		protected override void OnStart()
		{			
			base.OnStart();

			StateMachine.FreeSpinRecovery.Entered += StateMachine.Resume;
			StateMachine.GiftSpinRecovery.Entered += StateMachine.Resume;
			StateMachine.BeginGiftSpins.Entered += StateMachine.Resume;
		}

		protected override void OnStop()
		{
			// Removes the three Resume handlers added in OnStart, in reverse order, before
			// base.OnStop runs.
			StateMachine.BeginGiftSpins.Entered -= StateMachine.Resume;
			StateMachine.GiftSpinRecovery.Entered -= StateMachine.Resume;
			StateMachine.FreeSpinRecovery.Entered -= StateMachine.Resume;

			base.OnStop();
		}
	}
}
