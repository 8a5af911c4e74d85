/*
 * Holds the value count the Clovers Bells preloader checks against.
 */
namespace BRITEVEX.Machines.Slots.Games.Game256
{
	class CloversBellsConstants
	{
		public const int BONUS_VALUES_COUNT = 5;
	}
}
