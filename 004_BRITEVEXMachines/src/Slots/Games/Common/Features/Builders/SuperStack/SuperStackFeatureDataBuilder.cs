/*
 * Builds the super stack model by detecting the stack in the current response. OnInitialize has to
 * run before CustomCalculateModelDto, because it creates the detector from the slot's column and
 * row counts and the configured icon ids. Each model gets a resource path formatted from the
 * detected icon id and engine index 0, and the model is reused as the view DTO.
 */
using System.Linq;
using Evtero;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.SuperStack;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.SuperStacks;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.SuperStack
{
    public class SuperStackFeatureDataBuilder : FeatureDataBuilderBase
    {
        private readonly int[] _superStackIconIds;        
        private readonly string _superStackPathPattern;

        private ResponseSuperStackDetector _superStackDetector;

        protected override void OnInitialize(IFeatureInitializeDataContext initializeContext)
        {
            var featureInitializeContext = (FeatureInitializeContext)initializeContext;
            // The size is columns by rows; for example, a slot with 5 columns and 3 rows gives
            // Size(5, 3).
            _superStackDetector = new ResponseSuperStackDetector(new Size(featureInitializeContext.SlotParams.SlotColumns, featureInitializeContext.SlotParams.SlotRows), _superStackIconIds.ToList());
        }

        public SuperStackFeatureDataBuilder(int[] superStackIconIds, string superStackPathPattern)
        {
            _superStackIconIds = superStackIconIds;            
            _superStackPathPattern = superStackPathPattern;            
        }
        
        public override IFeatureModelDto CustomCalculateModelDto(IResponseFeatureContext featureContext)
        {
            // If OnInitialize has not run, the detector is still null and this line throws
            // NullReferenceException.
            var superStackDescription = _superStackDetector.GetSuperStack(featureContext.CurrentResponse);
            return new SuperStackFeatureModelDto(superStackDescription, GetResourcePath(superStackDescription.IconId), 0);
        }

        public override IFeatureViewDto CustomCalculateViewDto(IFeatureModelDto featureModelDto)
        {
            return (SuperStackFeatureModelDto)featureModelDto;
        }

        private string GetResourcePath(int iconId)
        {
            // The pattern's {0} placeholder receives the icon id; for example, the pattern
            // "stack_{0}" with icon 4 gives "stack_4".
            return string.Format(_superStackPathPattern, iconId);
        }
    }
}
