/*
 * Assembles the deprecated sound-only anticipation feature under the id "AnticipationFeature". The
 * action source and the data builder both receive the geometry list given to the constructor, and
 * the data builder also gets the anticipation config.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Logic;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Builders.Anticipation.OnlySound;
using BRITEVEX.Machines.Slots.Games.Common.Features.Detectors;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.FeatureSets
{
    [System.Obsolete("Class is deprecated. Use AnticipationFeatureSet instead.")]
    public class SoundAnticipationFeatureSet : FeatureSetBase
    {
        private readonly AnticipationBaseTypeConfig _config;
        /// <summary>
        /// One list instance is handed to both the action source and the data builder; this class
        /// does not copy it.
        /// </summary>
        private readonly List<GameFieldGeometryModel> _gameFieldsGeometryList;

        public override string Id => "AnticipationFeature";

        public SoundAnticipationFeatureSet(AnticipationBaseTypeConfig config, List<GameFieldGeometryModel> gameFieldsGeometryList)
        {
            _config = config;
            _gameFieldsGeometryList = gameFieldsGeometryList;
        }

        protected override FeatureDetectorBase CreateFeatureDetector()
        {
            // Detection is left to DefaultFeatureDetector rather than a dedicated check.
            return new DefaultFeatureDetector();
        }

        protected override FeatureActionSourceBase CreateFeatureActionSource()
        {
            return new SoundAnticipationActionSource(_gameFieldsGeometryList);
        }

        protected override FeatureDataBuilderBase CreateFeatureDataBuilder()
        {
            return new SoundAnticipationDataBuilder(_config, _gameFieldsGeometryList);
        }
    }
}
