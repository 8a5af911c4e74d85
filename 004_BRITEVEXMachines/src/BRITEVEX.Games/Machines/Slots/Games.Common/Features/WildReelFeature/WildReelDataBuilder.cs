/*
 * Computes which reels of game field 0 hold nothing but wilds, for the wild reel animation.
 */
using System.Linq;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.WildReel;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.WildReelFeature
{
    public class WildReelDataBuilder : FeatureDataBuilderBase
    {
        /// <summary>
        /// Icon id counted as wild; defaults to 2.
        /// </summary>
        private readonly int _regularWildIconIndex;

        public WildReelDataBuilder(int regularWildIconIndex = 2)
        {
            _regularWildIconIndex = regularWildIconIndex;
        }

        public override IFeatureModelDto CustomCalculateModelDto(IResponseFeatureContext featureContext)
        {
            WildReelFeatureDto wildReelFeatureDto = new WildReelFeatureDto();
            
            // Icons are grouped per reel, and a reel qualifies only if every icon id equals
            // _regularWildIconIndex. With the default 2, reel 1 holding 2, 2, 2 qualifies and reel
            // 3 holding 2, 5, 2 does not. Each qualifying reel becomes an IconLocation with its
            // reel index as the middle argument and zeros elsewhere.
            wildReelFeatureDto.WildReelsLocations = featureContext.CurrentResponse.Icons.ByGameFields(0) //That's needed for wild reel anim
                                                    .GroupBy(icon => icon.ReelIndex)
                                                    .Where(group => group.All(icon => icon.IconId == _regularWildIconIndex)) //but reel should contain only wilds in the result combination
                                                    .Select(group => new IconLocation(0, group.Key, 0))
                                                    .ToList();

            return wildReelFeatureDto;
        }

        /// <summary>
        /// The model is returned as the view DTO; as yields null if it lacks IFeatureViewDto.
        /// </summary>
        public override IFeatureViewDto CustomCalculateViewDto(IFeatureModelDto featureModelDto)
        {
            return featureModelDto as IFeatureViewDto;
        }
    }
}
