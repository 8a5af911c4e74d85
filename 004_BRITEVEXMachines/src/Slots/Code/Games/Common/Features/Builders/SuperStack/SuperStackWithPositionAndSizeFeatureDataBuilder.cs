/*
 * Builds the super stack model for a game where the big icon's cell and size are fixed when the
 * builder is constructed, so only the icon id comes from the current response.
 * CustomCalculateModelDto fills a SuperStackDescription from the constructor's position and size.
 * It takes the icon id from the first icon the reel-line provider finds among the configured super
 * stack ids. It then formats that id into the resource path pattern and tags the model with the
 * configured game field index. The same model object is returned as the view DTO.
 */
using System.Linq;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Builders.FlyIcons;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.SuperStack;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.SuperStacks;
using Evtero;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.SuperStack
{
    internal class SuperStackWithPositionAndSizeFeatureDataBuilder : FeatureDataBuilderBase
    {
        private readonly int[] _superStackIconIds;        
        private readonly string _superStackPathPattern;        
        private readonly IIconLocation _bigIconPosition;
        private readonly Size _bigIconSize;
        private readonly IReelLineIconInfoProvider _reelLineIconInfoProvider;

        public SuperStackWithPositionAndSizeFeatureDataBuilder(int[] superStackIconIds, string superStackPathPattern, IIconLocation bigIconPosition, Size bigIconSize)
        {
            _superStackIconIds = superStackIconIds;            
            _superStackPathPattern = superStackPathPattern;
            _bigIconPosition = bigIconPosition;
            _bigIconSize = bigIconSize;
            // The provider is created here and not injected, so every instance matches icons the
            // same way.
            _reelLineIconInfoProvider = new CustomReelLinePositionIconInfoProvider();
        }

        public override IFeatureModelDto CustomCalculateModelDto(IResponseFeatureContext featureContext)
        {
            // First() throws InvalidOperationException when the provider yields no icon matching
            // the configured ids.
            var superStackDescription = GetSuperStackDescription(featureContext);
            return new SuperStackFeatureModelDto(superStackDescription, GetResourcePath(superStackDescription.IconId), _bigIconPosition.GameFieldIndex);            
        }

        public override IFeatureViewDto CustomCalculateViewDto(IFeatureModelDto featureModelDto)
        {
            return (SuperStackFeatureModelDto) featureModelDto;
        }
        
        private string GetResourcePath(int iconId)
        {
            // The pattern's {0} placeholder receives the icon id; for example, the pattern
            // "stack_{0}" with icon 7 gives "stack_7".
            return string.Format(_superStackPathPattern, iconId);
        }

        private SuperStackDescription GetSuperStackDescription(IResponseFeatureContext featureContext)
        {
            return new SuperStackDescription
            {
                IconId = _reelLineIconInfoProvider.GetReelLinePositionIconInfos(_superStackIconIds, featureContext).First().IconId,
                Position = new Point(_bigIconPosition.ReelIndex, _bigIconPosition.LineIndex),
                Size = _bigIconSize
            };
        }
    }
}
