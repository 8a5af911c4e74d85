/*
 * Settings shared by both layouts; ItemsOverlapFactor is the fraction of item width neighbours may
 * overlap, so 0.25 allows a step of 75% of the width.
 */
namespace BRITEVEX.SlotoCardsV2.Common.Component.MultipleItemsPresentation.Settings
{
    public abstract class MultipleItemsPresentationSettings
    {
        public MultipleItemsPresentationSettings(MultipleItemsPresentationType presentationType,
            MultipleItemsAppearanceType appearanceType, float itemsOverlapFactor)
        {
            PresentationType = presentationType;
            AppearanceType = appearanceType;
            ItemsOverlapFactor = itemsOverlapFactor;
        }

        public MultipleItemsPresentationType PresentationType { get; }
        public MultipleItemsAppearanceType AppearanceType { get; }
        public float ItemsOverlapFactor { get; }
    }
}
