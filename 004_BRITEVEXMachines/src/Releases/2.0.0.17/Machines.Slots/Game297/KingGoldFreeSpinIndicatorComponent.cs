/*
 * Hides the free spins indicator when a stopped spin moves to the end of regular or gift free
 * spins, hooking this in before the base initializes.
 */
namespace BRITEVEX.Machines.Slots.Games.Game297
{
	using Evtero.Events;

	using BRITEVEX.Machines.Slots.Components;

	internal class KingGoldFreeSpinIndicatorComponent : FreeSpinsIndicatorComponent
	{
		protected override void OnInitialize()
		{
			StateMachine.StopToEndFreeSpin.Triggered += _ => HideIndicator();
			StateMachine.StopToEndGiftFreeSpin.Triggered += _ => HideIndicator();
			base.OnInitialize();

		}
	}
}
