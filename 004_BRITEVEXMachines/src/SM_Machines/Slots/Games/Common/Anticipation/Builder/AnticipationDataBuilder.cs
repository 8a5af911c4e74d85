/*
 * Builds the anticipation feature data for a spin response. For each config, the low-level builder
 * produces per-reel flags for every possible stopped reel. The high-level algorithm then turns
 * those flags into a list of anticipation events. The collision builder merges the per-config
 * lists into one list. Both the merged list and the per-config lists go into the model DTO, and
 * the same object also serves as the view DTO.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Collision;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Contract;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Data;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Logic;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Anticipation.Builder
{
    public class AnticipationDataBuilder : FeatureDataBuilderBase
    {
        private readonly LowLevelDtoBuilder _lowLevelDtoBuilder;
        private readonly AnticipationDataBuilderAlgoritm _highLevelDtoBuilder;
        private readonly ICollisionAnticipationDataBuilder _collisionAnticipationDataBuilder;
        private readonly IReadOnlyList<AnticipationBaseTypeConfig> _configs;

        /// <summary>
        /// Each optional collaborator left null is replaced by a default: a new predicates
        /// aggregator for the low-level builder, a simple collision builder, and a base DTO
        /// convertor for the high-level algorithm. Both builders share the same geometry list.
        /// </summary>
        public AnticipationDataBuilder(IReadOnlyList<AnticipationBaseTypeConfig> configs, List<GameFieldGeometryModel> gameFieldsGeometryList,
            AnticipatorPredicatesAggregator anticipatorPredicatesAggregator = null, ICollisionAnticipationDataBuilder collisionAnticipationDataBuilder = null,
            AnticipationDtoConvertorBase anticipationDtoConvertorBase = null)
        {
            _configs = configs;

            if (anticipatorPredicatesAggregator == null)
            {
                anticipatorPredicatesAggregator = new AnticipatorPredicatesAggregator();
            }

            _collisionAnticipationDataBuilder = collisionAnticipationDataBuilder ?? new SimpleCollisionAnticipationDataBuilder();

            if (anticipationDtoConvertorBase == null)
            {
                anticipationDtoConvertorBase = new AnticipationDtoConvertorBase();
            }

            _lowLevelDtoBuilder = new LowLevelDtoBuilder(gameFieldsGeometryList, anticipatorPredicatesAggregator);
            _highLevelDtoBuilder = new AnticipationDataBuilderAlgoritm(gameFieldsGeometryList, anticipationDtoConvertorBase);
        }

        public override IFeatureModelDto CustomCalculateModelDto(IResponseFeatureContext featureContext)
        {
            var allAnticipationEvents = new List<IReadOnlyList<AnticipationEvent>>();

            foreach (var anticipationConfig in _configs)
            {
                // allAnticipationEvents gets one entry per config, in the order of _configs; the
                // collision builder receives that order along with the configs.
                allAnticipationEvents.Add(_highLevelDtoBuilder
                    .GenerateAnticipationReelModel(featureContext.CurrentResponse,
                    _lowLevelDtoBuilder
                    .GenerateAnticipationReelModel(featureContext.CurrentResponse, anticipationConfig),
                    anticipationConfig));
            }

            return new AnticipationModelDto(_collisionAnticipationDataBuilder.Collision(allAnticipationEvents, _configs, featureContext.CurrentResponse), allAnticipationEvents);
        }

        public override IFeatureViewDto CustomCalculateViewDto(IFeatureModelDto featureModelDto)
        {
            // Returns the same object as view data; a model DTO of any other type throws
            // InvalidCastException.
            return (AnticipationModelDto) featureModelDto;
        }
    }
}
