/*
 * Dialog ids repeat across features: LottoFreeResultsScreen, MysteryGiftIntroScreen and
 * CollectiblesReceivedCards are all 0, so a value alone does not identify a dialog, and
 * Enum.ToString may return any name that shares the value. The last six names alias earlier ones.
 */
namespace BRITEVEX.Analytics.FeaturesTracking
{
    public enum GameFeatureDialogTypes
    {
        LottoFreeResultsScreen = 0,
        LottoPremiumShuffle = 1,
        LottoPremiumRegularResult = 2,
        LottoPremiumSuperResult = 3,

        MysteryGiftIntroScreen = 0,
        MysteryGiftResultsScreen = 1,

        CollectiblesReceivedCards = 0,

        // value chosen
        DailyLotto = 4,
        // value chosen
        TopWinDialog = 5,
        // value chosen
        FriendPassingDialog = 6,
        LottoBonus = LottoFreeResultsScreen,
        Topwin = TopWinDialog,
        FriendPass = FriendPassingDialog,
        GrandGold = LottoPremiumShuffle,
        CollectGrandGold = LottoPremiumSuperResult,
        CollectButtonGrandGold = LottoPremiumRegularResult
    }
}
