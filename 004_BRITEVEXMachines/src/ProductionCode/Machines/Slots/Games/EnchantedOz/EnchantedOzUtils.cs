/*
 * Extension helpers for this game: a progressive-spin check on a spin response and a fixed emerald
 * index.
 */
using System.Linq;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game289
{
	public static class EnchantedOzUtils
	{
		public static bool IsProgressiveSpins(this SpinResponseEx spinResponseEx)
		{
			if (spinResponseEx.ScatterType == "FREE_SPINS_WITH_PROGRESSIVE")
			{
				return true;
			}

			// Otherwise the active flag of the progressive state with id 2 decides, and First
			// throws if no such state exists.
			if (spinResponseEx.ProgressiveStates.First(p => p.id == 2).isActive)
			{
				return true;
			}

			return false;
		}
		private const int EmeraldIndex = 18;
		/// <summary>
		/// Returns the same constant whatever component it is called on.
		/// </summary>
		public static int GetEmeraldIndex(this SlotComponentBase component) => EmeraldIndex;
	}
}
