/*
 * Linear settings; MoveAnimationDuration is the tween duration for each item's horizontal slide in
 * the linear strategy.
 */
namespace BRITEVEX.SlotoCardsV2.Common.Component.MultipleItemsPresentation.Settings
{
    public class MultipleItemsPresentationLinearSettings : MultipleItemsPresentationSettings
    {
        public MultipleItemsPresentationLinearSettings(MultipleItemsPresentationType presentationType,
            MultipleItemsAppearanceType appearanceType, float itemsOverlapFactor, float moveAnimationDuration) : base(
            presentationType, appearanceType, itemsOverlapFactor)
        {
            MoveAnimationDuration = moveAnimationDuration;
        }

        public float MoveAnimationDuration { get; }
    }
}
