/*
 * Enumerates two presentation layouts and three orderings of the move and appearance steps; the
 * first member of each enum is its default value.
 */
namespace BRITEVEX.SlotoCardsV2.Common.Component.MultipleItemsPresentation.Settings
{
	public enum MultipleItemsPresentationType
	{
		CircleLinkedPair, 
		LinearLeftRight,
	}

	public enum MultipleItemsAppearanceType
	{
		MoveAppearanceConsistently,
		AppearanceMoveConsistently,
		MoveAppearanceParallel
	}
}
