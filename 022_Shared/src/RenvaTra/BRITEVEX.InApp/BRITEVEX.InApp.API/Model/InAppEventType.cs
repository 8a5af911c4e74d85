/*
 * Trigger events for in-app messages. BackToLobby through StartGame count 0 to 5, and the rest
 * carry explicit values with gaps.
 */
namespace BRITEVEX.InApp.API.Model
{
    public enum InAppEventType
    {
        BackToLobby,

        PaybackClick,

        BeforeGoldenSpin,

        PerksPlusPiggy,

        PerksPlusMgap,

        StartGame,

        Slot = 6,
        EnterAmount = 7,

        DailyDashLucy = 18,

        SweepstakesGallery = 19,

        ClanLobby = 20,

        Wall = 21,


        SlotoCardsExitGallery = 24,

        BeforePremiumLottoBonus = 25,

        /// <summary>
        /// Same value, 25, as BeforePremiumLottoBonus.
        /// </summary>
        LottoBonusWon = BeforePremiumLottoBonus,

        AfterNewsFeed = 26,
        
        MachineIconClicked = 27
    }
}
