/*
 * Moves the Game318 background-sound restore from leaving BeginFreeSpins to entering MakeRequest
 * by swapping the handler after base initialization.
 */
using BRITEVEX.Machines.Slots.Components;
using System.Runtime.CompilerServices;
namespace BRITEVEX.Machines.Slots.Games.Game318
{
	internal class DiamondLifeFreeSpinSoundComponent : FreeSpinsSoundWithStatesComponent
	{
		protected override void OnInitialize()
		{
			base.OnInitialize();
			StateMachine.BeginFreeSpins.Exited -= RestoreBackgroundSound;
			StateMachine.MakeRequest.Entering += RestoreBackgroundSound;
		}
	}
}
