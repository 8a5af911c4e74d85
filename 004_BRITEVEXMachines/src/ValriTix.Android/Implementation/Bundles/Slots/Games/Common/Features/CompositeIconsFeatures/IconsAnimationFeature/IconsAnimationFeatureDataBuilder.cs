/*
 * Computes the icon animation model. It gathers icons with the configured ids on the configured
 * game fields and keeps those the predicate accepts. The resulting list carries the game field,
 * reel, line and icon id for each icon the action source animates. The model object also serves as
 * the view DTO.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.CompositeIconsFeatures.IconsPredicate;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.CompositeIconsFeatures.IconsAnimationFeature
{
    internal class IconsAnimationFeatureDataBuilder : FeatureDataBuilderBase
    {
        private readonly int[] _animateIconsIds;
        private readonly IIconPredicate _iconPredicate;
        private readonly int[] _gameFieldIndexes = {0};

        public IconsAnimationFeatureDataBuilder(int[] animateIconsIds, int[] gameFieldIndexes = null, IIconPredicate iconPredicate = null)
        {
            _animateIconsIds = animateIconsIds;
            // Without a predicate, every matched icon is animated.
            _iconPredicate = iconPredicate ?? new DefaultIconPredicate();
            if (gameFieldIndexes != null)
            {
                _gameFieldIndexes = gameFieldIndexes;
            }
        }

        public override IFeatureModelDto CustomCalculateModelDto(IResponseFeatureContext featureContext)
        {
            // Field selection happens before id selection, and both arrays come from the feature
            // set, which also feeds them to the detector.
            var infosByIconIds = featureContext.CurrentResponse.Icons.ByGameFields(_gameFieldIndexes).ByIconIds(_animateIconsIds).ToList();
            var availableInfosByIconIds = new List<ReelLinePositionIconInfo>();
            foreach (var iconsByIconId in infosByIconIds)
            {
                if (_iconPredicate.Evaluate(iconsByIconId, featureContext.CurrentResponse))
                {
                    availableInfosByIconIds.Add(iconsByIconId);
                }
            }
            // The list may be empty if the predicate rejects every icon; the play and stop sets
            // then produce empty parallel actions.
            return new IconsAnimationModelDto(availableInfosByIconIds);
        }

        public override IFeatureViewDto CustomCalculateViewDto(IFeatureModelDto featureModelDto)
        {
            return (IFeatureViewDto) featureModelDto;
        }
    }
}
