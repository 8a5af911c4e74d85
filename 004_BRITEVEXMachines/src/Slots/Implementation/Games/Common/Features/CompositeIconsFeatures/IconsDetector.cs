/*
 * Decides whether a feature should react to a server response. It checks whether any icon on the
 * chosen game fields has one of the configured icon ids. The base detector calls CustomDetect, and
 * the feature sets below construct this detector.
 */
using System.Linq;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.CompositeIconsFeatures
{
    /// <summary>
    /// Детектирует объекты пришедшие с сервера на которые должна среагировать фича.
    /// </summary>
    internal class IconsDetector : FeatureDetectorBase
    {
        private readonly int[] _animateIconsIds;
        /// <summary>
        /// Only game field 0 is checked unless the constructor receives a non-null index array,
        /// which then replaces this default entirely.
        /// </summary>
        private readonly int[] _gameFieldIndexes = {0};

        public IconsDetector(int[] animateIconsIds, int[] gameFieldIndexes = null)
        {
            _animateIconsIds = animateIconsIds;

            if (gameFieldIndexes != null)
            {
                _gameFieldIndexes = gameFieldIndexes;
            }
        }

        protected override bool CustomDetect(IResponseFeatureContext featureContext)
        {
            // Returns false when no icon on the listed fields matches. An empty _animateIconsIds
            // array therefore never triggers the feature.
            return featureContext.CurrentResponse.Icons
                .ByGameFields(_gameFieldIndexes)
                .Any(a => _animateIconsIds.Contains(a.IconId));
        }
    }
}
