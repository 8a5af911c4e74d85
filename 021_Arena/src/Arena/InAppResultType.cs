/*
 * In-app outcomes; None is zero and the default for unset values.
 */
namespace BRITEVEX.Arena.Arena
{
	public enum InAppResultType
	{
		None,
		CollectFreeSpins,
		OpenTournamania,
	}
}
