/*
 * Global switch: true keeps equal-order components in insertion order when sorted.
 */
namespace Evtero
{
	public static class GameComponentCollectionOptions
	{
		public static bool StableSort = true;
	}
}
