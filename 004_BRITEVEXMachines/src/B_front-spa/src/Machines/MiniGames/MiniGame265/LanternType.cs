/*
 * Two lantern kinds: Picks is 0 and FreeSpins is 1.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame265
{
	public enum LanternType
	{
		Picks = 0,
		FreeSpins = 1
	}
}
