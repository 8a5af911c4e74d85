/*
 * Game 314 free spin types, numbered from 1 rather than 0.
 */
namespace BRITEVEX.Machines.Slots.Games.Game314
{
	internal enum BrewfestFreeSpinTypes
	{
		StickyBeerFreeSpins = 1,
		HappyHourFreeSpins = 2
	}
}
