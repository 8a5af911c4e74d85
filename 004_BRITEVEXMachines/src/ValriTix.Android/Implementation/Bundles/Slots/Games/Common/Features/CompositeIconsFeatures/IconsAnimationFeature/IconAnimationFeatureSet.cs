/*
 * Assembles the icon animation feature from a detector, a data builder and an action source. All
 * three share the same icon ids and game field indexes, so detection and animation cover the same
 * icons. The subclass changes only the action source, passing a custom animation name through.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.CompositeIconsFeatures.IconsPredicate;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.CompositeIconsFeatures.IconsAnimationFeature
{
    internal class IconAnimationFeatureSet : FeatureSetBase
    {
        private readonly int[] _animateIconsIds;
        protected readonly bool ShouldPlayIconSound;
        private readonly IIconPredicate _iconPredicate;
        /// <summary>
        /// Defaults to game field 0; a non-null constructor argument replaces this array.
        /// </summary>
        private readonly int[] _gameFieldIndexes = {0};

        public IconAnimationFeatureSet(int[] animateIconsIds, int[] gameFieldIndexes = null, bool shouldPlayIconSound = false, 
            IIconPredicate iconPredicate = null)
        {
            _animateIconsIds = animateIconsIds;
            ShouldPlayIconSound = shouldPlayIconSound;
            _iconPredicate = iconPredicate;
            if (gameFieldIndexes != null)
            {
                _gameFieldIndexes = gameFieldIndexes;
            }
        }

        /// <summary>
        /// The Id is fixed, unlike the draw-id change set, so both classes here report the same Id.
        /// </summary>
        public override string Id => "IconAnimationFeature";

        protected override FeatureDetectorBase CreateFeatureDetector()
        {
            return new IconsDetector(_animateIconsIds, _gameFieldIndexes);
        }

        protected override FeatureDataBuilderBase CreateFeatureDataBuilder()
        {
            return new IconsAnimationFeatureDataBuilder(_animateIconsIds, _gameFieldIndexes, _iconPredicate);
        }

        protected override FeatureActionSourceBase CreateFeatureActionSource()
        {
            return new IconsAnimationFeatureActionSource(ShouldPlayIconSound);
        }
    }

    /// <summary>
    /// Identical to the base set except that the action source plays the named animation instead of
    /// the default empty name.
    /// </summary>
    internal class IconAnimationWithCustomNameFeatureSet : IconAnimationFeatureSet
    {
        private readonly string _animationName;

        public IconAnimationWithCustomNameFeatureSet(int[] animateIconsIds, string animationName, int[] gameFieldIndexes = null, bool shouldPlayIconSound = false, IIconPredicate iconPredicate = null)
        : base(animateIconsIds, gameFieldIndexes, shouldPlayIconSound, iconPredicate)
        {
            _animationName = animationName;
        }

        /// <summary>
        /// ShouldPlayIconSound is protected in the base so that this override can pass the same
        /// sound setting along with the name.
        /// </summary>
        protected override FeatureActionSourceBase CreateFeatureActionSource()
        {
            return new IconsAnimationFeatureActionSource(ShouldPlayIconSound ,_animationName);
        }
    }
}
