/*
 * Exposes all map indexes and the coins collection progressive index.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Maps
{
	public interface IMapResourceDataProvider
	{
		int[] AllMapIndexes { get; }

		int CoinsCollectionProgressiveIndex { get; }
	}
}
