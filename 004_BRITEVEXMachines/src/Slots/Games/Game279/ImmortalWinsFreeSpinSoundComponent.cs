/*
 * Keeps the free-spins background sound ticking only while the BeginFreeSpins state is active.
 * Entering adds the inherited _bgSound to the tickable object and restores the background sound,
 * and exiting removes it. The handlers detach before base.OnStop runs.
 */
using BRITEVEX.Machines.Slots.Components;
using Evtero.States;

namespace BRITEVEX.Machines.Slots.Games.Game279
{
	class ImmortalWinsFreeSpinSoundComponent : FreeSpinsSoundWithStatesComponent
	{
		protected override void OnStart()
		{
			base.OnStart();

			StateMachine.BeginFreeSpins.Entered += AddToTickable;
			StateMachine.BeginFreeSpins.Exited += RemoveFromTickable;
		}

		protected override void OnStop()
		{
			StateMachine.BeginFreeSpins.Entered -= AddToTickable;
			StateMachine.BeginFreeSpins.Exited -= RemoveFromTickable;

			base.OnStop();
		}

		private void AddToTickable()
		{
			GameEnvironment.TickableObject.AddChild(_bgSound);
			RestoreBackgroundSound();
		}

		private void RemoveFromTickable()
		{
			GameEnvironment.TickableObject.RemoveChild(_bgSound);
		}
	}
}
