/*
 * Assembles the anticipation feature from configs and game-field geometries. It uses the default
 * detector and a data builder given the configs, the geometry and optional extensions. The action
 * source comes from a builder primed with the same configs and geometry, and a resource monitor
 * watches the anticipators scene. Presenters and extensions are stored by their setters and read
 * only when the Create methods run, so they must be set before then.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Builder;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Contract;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Logic;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Presenter.Contract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Detectors;
using BRITEVEX.Machines.Slots.Games.Common.Features.ResourceMonitors;

namespace BRITEVEX.Machines.Slots.Games.Common.Anticipation
{
    public class AnticipationFeatureSet : FeatureSetBase
    {
        /// <summary>
        /// Scene path watched by the resource monitor.
        /// </summary>
        private const string AnticipatorsResourcePath = "slot/anticipators/scene.object";

        protected readonly IReadOnlyList<AnticipationBaseTypeConfig> Configs;
        protected readonly List<GameFieldGeometryModel> GameFieldsGeometryList;

        /// <summary>
        /// Holds configs, geometry and presenters until CreateFeatureActionSource builds from them.
        /// </summary>
        private readonly AnticipatorSourceBuilder _anticipatorSourceBuilder = new AnticipatorSourceBuilder();

        private AnticipatorPredicatesAggregator _anticipatorPredicatesAggregator;
        private ICollisionAnticipationDataBuilder _collisionAnticipationDataBuilder;
        private AnticipationDtoConvertorBase _anticipationDtoConvertor;

        public override string Id => "AnticipationFeature";

        public AnticipationFeatureSet(IReadOnlyList<AnticipationBaseTypeConfig> configs, List<GameFieldGeometryModel> gameFieldsGeometryList)
        {
            Configs = configs;
            GameFieldsGeometryList = gameFieldsGeometryList;

            _anticipatorSourceBuilder.SetGameFieldsGeometry(gameFieldsGeometryList);
            _anticipatorSourceBuilder.SetAnticipatorConfig(configs);
        }

        /// <summary>
        /// Copies the presenters into a new list, so later changes to the passed array do not reach
        /// the builder.
        /// </summary>
        public void SetAnticipatorPresenters(params IAnticipatorPresenter[] anticipatorPresenters)
        {
            _anticipatorSourceBuilder.SetAnticipatorPresenters(new List<IAnticipatorPresenter>(anticipatorPresenters));
        }

        /// <summary>
        /// A null argument keeps the current value, so extensions can be set in separate calls but
        /// none can be reset to null.
        /// </summary>
        public void ExtendDataBuilder(AnticipatorPredicatesAggregator anticipatorPredicatesAggregator = null,
            ICollisionAnticipationDataBuilder collisionAnticipationDataBuilder = null,
            AnticipationDtoConvertorBase anticipationDtoConvertor = null)
        {
            _anticipatorPredicatesAggregator = anticipatorPredicatesAggregator ?? _anticipatorPredicatesAggregator;
            _collisionAnticipationDataBuilder = collisionAnticipationDataBuilder ?? _collisionAnticipationDataBuilder;
            _anticipationDtoConvertor = anticipationDtoConvertor ?? _anticipationDtoConvertor;
        }

        protected override FeatureDetectorBase CreateFeatureDetector()
        {
            return new DefaultFeatureDetector();
        }

        /// <summary>
        /// Extensions that were never set are passed as null.
        /// </summary>
        protected override FeatureDataBuilderBase CreateFeatureDataBuilder()
        {
            return new AnticipationDataBuilder(Configs, GameFieldsGeometryList, _anticipatorPredicatesAggregator,
                _collisionAnticipationDataBuilder, _anticipationDtoConvertor);
        }

        /// <summary>
        /// Builds from the builder's state at the moment of the call.
        /// </summary>
        protected override FeatureActionSourceBase CreateFeatureActionSource()
        {
            return _anticipatorSourceBuilder.Build();
        }

        protected override FeatureResourceMonitorBase CreateFeatureResourceMonitor()
        {
            return new SimpleResourceMonitor(AnticipatorsResourcePath);
        }
    }
}
