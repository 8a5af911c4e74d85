/*
 * Returns the active map as an int from a response and progressive ids, and whether maps have
 * progress.
 */
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Games.Common.Maps
{
	public interface IMapActivity
	{
		int GetActiveMap(SpinResponseEx current, int[] potsProgressiveIds);

		bool HasProgressOnMaps(SpinResponseEx current);
	}
}
