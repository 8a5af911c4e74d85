/*
 * Icon enumerator component for game 306 that uses a long-icon enumerator sized from the slot
 * grid. It switches between free-spin and regular reels as the slot state starts and stops free
 * spins.
 */
using BRITEVEX.Machines.Networking.Model;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game306
{
	internal class RichesOfAsgardLongIconEnumeratorComponent : FreeSpinsTruncatedIconEnumeratorComponent
	{
		protected override IIconEnumerator CreateIconEnumerator()
		{
			return new LongIconEnumerator(Params.SlotColumns, Params.SlotRows, Params.LongIcons);
		}

		/// <summary>
		/// The reel-set swap is driven entirely by these two slot-state events, and OnStop detaches
		/// the same handlers.
		/// </summary>
		protected override void OnStart()
		{
			GameEnvironment.SlotState.StartFreeSpins += SetFreeSpinReels;
			GameEnvironment.SlotState.StopFreeSpins += SetRegularSpinReels;
		}

		protected override void OnStop()
		{
			GameEnvironment.SlotState.StartFreeSpins -= SetFreeSpinReels;
			GameEnvironment.SlotState.StopFreeSpins -= SetRegularSpinReels;
		}
	}
}
