/*
 * Runs a caller's action only when the reels jackpot model reports a collected jackpot. One
 * overload looks the feature up by the name "Reels Jackpot" in a FeaturesEventDto, the other
 * starts from a builder info, and both pass the model to the action.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.ReelsJackpot;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;

namespace BRITEVEX.Machines.Slots.Games.Common.ReelsJackpot
{
    public static class ReelsJackpotExtensions
    {
        /// <summary>
        /// Если реельный джекпот выигран, выполняет какое-то действие (например, показ анимации)
        /// </summary>
        public static void RunIfReelsJackpotCollected(this FeaturesEventDto featuresEventDto, FeatureAction featureAction)
        {
            // Whether the lambda is reached is left to RunIfFeatureAvailable; the check below only
            // adds the collected condition.
            featuresEventDto.RunIfFeatureAvailable(
                "Reels Jackpot", (dto) => { GetReelsJackpotAction(dto, featureAction); });
        }
        /// <summary>
        /// Если реельный джекпот выигран, выполняет какое-то действие (например, показ анимации)
        /// </summary>
        public static void RunIfReelsJackpotCollected(this IFeatureBuilderGeneralInfo builderGeneralInfo, FeatureAction featureAction)
        {
            builderGeneralInfo.RunIfFeatureAvailable((dto) => { GetReelsJackpotAction(dto, featureAction); });
        }

        private static void GetReelsJackpotAction(IFeatureModelDto featureModelDto, FeatureAction featureAction)
        {
            // A direct cast, so a model of any other type throws InvalidCastException instead of
            // being skipped.
            var reelsJackpotModelDto = (ReelsJackpotModelDto)featureModelDto;

            if (reelsJackpotModelDto.IsAnyJackpotCollected())
            {
                featureAction(reelsJackpotModelDto);
            }
        }
    }
}
