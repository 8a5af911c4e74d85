/*
 * Free-spins infinite sound component that also plays the icon sound when respins begin or are
 * recovered, and restores the background sound when the end-of-respins state is left.
 */
using Evtero;
using Evtero.Scene;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.RespinsSlot
{
	internal class RespinsFreeSpinsInfiniteSoundComponent : FreeSpinsInfiniteSoundComponent
	{
		private readonly RespinsGameStateMachineComponent _respinsGameStateMachineComponent;

		public RespinsFreeSpinsInfiniteSoundComponent(RespinsGameStateMachineComponent respinsGameStateMachineComponent)
		{
			_respinsGameStateMachineComponent = respinsGameStateMachineComponent;
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();

			_respinsGameStateMachineComponent.RespinStateMachine.BeginRespins.Entering += PlayIconSound;
			_respinsGameStateMachineComponent.RespinStateMachine.RespinsRecovery.Entering += PlayIconSound;
			// Exited is used rather than Entered, so the background sound returns only once the
			// end-of-respins state has finished.
			_respinsGameStateMachineComponent.RespinStateMachine.EndOfRespins.Exited += RestoreBackgroundSound;
		}
	}
}
