/*
 * Circle settings: MoveAnimationSpeed is the radians CircleAnimation adds to its angle each frame,
 * and RadiusCoefficient multiplies container height when the radius is derived.
 */
namespace BRITEVEX.SlotoCardsV2.Common.Component.MultipleItemsPresentation.Settings
{
    public class MultipleItemsPresentationCircleSettings : MultipleItemsPresentationSettings
    {
        public MultipleItemsPresentationCircleSettings(MultipleItemsPresentationType presentationType,
            MultipleItemsAppearanceType appearanceType, float itemsOverlapFactor, double moveAnimationSpeed,
            int radiusCoefficient) : base(presentationType, appearanceType, itemsOverlapFactor)
        {
            MoveAnimationSpeed = moveAnimationSpeed;
            RadiusCoefficient = radiusCoefficient;
        }

        public double MoveAnimationSpeed { get; }
        public int RadiusCoefficient { get; }
    }
}
