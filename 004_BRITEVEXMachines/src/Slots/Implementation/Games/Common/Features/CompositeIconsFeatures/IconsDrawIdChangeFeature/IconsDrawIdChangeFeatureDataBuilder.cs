/*
 * Builds the model for the icon replacement feature from a spin response. For each configuration,
 * it takes the icons of the source ids on that configuration's game field, filters them through
 * the predicate, and pairs the survivors with the target icon. The model doubles as the view DTO,
 * which the action source later sends in an IconReplacementEvent.
 */
using System.Collections.Generic;
using Evtero.Ext;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.CompositeIconsFeatures.IconsPredicate;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.IconReplacement.Builders;
using BRITEVEX.Machines.Slots.Games.Common.IconReplacement.Dtos;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.CompositeIconsFeatures.IconsDrawIdChangeFeature
{
    internal class IconsDrawIdChangeFeatureDataBuilder : FeatureDataBuilderBase
    {
        private readonly IconReplacementBuilderConfiguration[] _iconReplacementBuilderConfigurations;
        private readonly IIconPredicate _iconPredicate;

        public IconsDrawIdChangeFeatureDataBuilder(IconReplacementBuilderConfiguration[]
            iconReplacementBuilderConfigurations, IIconPredicate iconPredicate = null)
        {
            _iconReplacementBuilderConfigurations = iconReplacementBuilderConfigurations;
            // A missing predicate becomes DefaultIconPredicate, which accepts every icon, so every
            // matching icon is replaced.
            _iconPredicate = iconPredicate ?? new DefaultIconPredicate();
        }

        public override IFeatureModelDto CustomCalculateModelDto(IResponseFeatureContext featureContext)
        {
            var iconReplacementDtos = new List<IconReplacementDto>();
            foreach (var replaceIconConfiguration in _iconReplacementBuilderConfigurations)
            {
                // Each configuration searches only its own ReelEngineId field, so two
                // configurations can act on different game fields.
                var infosByIconIds = featureContext
                    .CurrentResponse
                    .Icons
                    .ByGameFields(new[] {replaceIconConfiguration.ReelEngineId})
                    .ByIconIds(replaceIconConfiguration.SourceIcons.ToArrayOrSelf())
                    .ToListOrSelf();

                var availableInfosByIconIds = new List<ReelLinePositionIconInfo>();
                foreach (var iconsByIconId in infosByIconIds)
                {
                    if (_iconPredicate.Evaluate(iconsByIconId, featureContext.CurrentResponse))
                    {
                        availableInfosByIconIds.Add(iconsByIconId);
                    }
                }

                // An IconReplacementDto is added for every configuration, even when no icon passed
                // the filter. The result keeps one entry per configuration, in configuration
                // order.
                iconReplacementDtos.Add(new IconReplacementDto(availableInfosByIconIds, replaceIconConfiguration.TargetIcon));
            }
            return new IconsDrawIdChangeFeatureModelDto(iconReplacementDtos);
        }

        public override IFeatureViewDto CustomCalculateViewDto(IFeatureModelDto featureModelDto)
        {
            // No separate view projection exists: the model object is reused as the view DTO.
            return (IFeatureViewDto) featureModelDto;
        }
    }
}
