/*
 * Builds the model for an icon replacement feature by asking the injected provider for replacement
 * infos from the current spin response and wrapping them in an IconReplacementFeatureModelDto. The
 * same object is then handed back as the view DTO.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.IconReplacement
{
    using System;
    using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
    using BRITEVEX.Machines.Slots.Games.Common.Features.Builders.IconReplacement.ReplaceIconInfoProviders;
    using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
    using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.IconReplacement;
    using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

    /// <summary>
    /// feature for replacing icon on icon without scatter logic
    /// </summary>
    internal class IconReplacementFeatureDataBuilder: FeatureDataBuilderBase
    {
        protected readonly IReplaceIconInfoProvider _iconInfoProvider;
        /// <summary>Initializes a new instance of the <see cref="IconReplacementFeatureDataBuilder" /> class.</summary>
        public IconReplacementFeatureDataBuilder(IReplaceIconInfoProvider iconInfoProvider)
        {
            // The field is set before the null check, but a null provider still makes the
            // constructor throw, so no instance holds a null provider.
            this._iconInfoProvider = iconInfoProvider;

            if (iconInfoProvider == null)
            {
                throw new ArgumentNullException(nameof(iconInfoProvider));
            }
        }

        /// <inheritdoc />
        public override IFeatureModelDto CustomCalculateModelDto(IResponseFeatureContext featureContext)
        {
            var iconReplaceInfo = _iconInfoProvider.CollectIconReplacementInfos(featureContext.CurrentResponse);

            return new IconReplacementFeatureModelDto(iconReplaceInfo);
        }

        /// <inheritdoc />
        public override IFeatureViewDto CustomCalculateViewDto(IFeatureModelDto featureModelDto)
        {
            // No separate view model is built; the cast throws if the model DTO does not also
            // implement IFeatureViewDto.
            return (IFeatureViewDto)featureModelDto;
        }
    }
}
