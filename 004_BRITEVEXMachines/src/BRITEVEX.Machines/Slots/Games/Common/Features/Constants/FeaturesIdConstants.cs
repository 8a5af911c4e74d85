namespace BRITEVEX.Machines.Slots.Games.Common.Features.Constants
{
    // Ids of the feature sets (FeatureSetBaseCore.Id) that commands look up in FeaturesEventDto.
    public static class FeaturesIdConstants
    {
        // ReelsJackpotFeatureSet, as JackpotPostponedConditionComponent and the cash slot animation components name it.
        public const string ReelsJackpot = CommonConstants.ReelsJackpotFeatureId;

        // the win lines feature sets (WinLineCombinationFeatureSet, CashSlotWinLinesFeatureSet).
        public const string WinLines = CommonConstants.WinLinesFeatureId;
    }
}
