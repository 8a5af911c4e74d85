/*
 * Declares creation of an IMultipleItemsPresentationStrategy from
 * MultipleItemsPresentationSettings.
 */
using BRITEVEX.SlotoCardsV2.Common.Component.MultipleItemsPresentation.Settings;

namespace BRITEVEX.SlotoCardsV2.Common.Component.MultipleItemsPresentation.Strategy
{
	internal interface IMultipleItemsPresentationStrategyFactory
	{
		IMultipleItemsPresentationStrategy CreatePresentationStrategy(MultipleItemsPresentationSettings settings);
	}
}
