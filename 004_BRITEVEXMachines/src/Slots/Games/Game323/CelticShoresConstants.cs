/*
 * Holds fixed icon ids, the minimum stacked-wild count, the HIGH_ICONS list and a row offset in
 * cells.
 */
namespace BRITEVEX.Machines.Slots.Games.Game323 {
	
	internal class CelticShoresConstants {
		public const int FREE_WILD_INDEX = 13;
		public const int ORDINARY_WILD_INDEX = 2;
		public const int MIN_STACKED_WILDS_COUNT = 3;
		public const int ADDITIONAL_ROWS_OFFSET = -2;
		public static readonly int[] HIGH_ICONS = {3, 4};
	}
}
