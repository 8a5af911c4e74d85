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

        DailyDashLucy = 18,

        SweepstakesGallery = 19,

        ClanLobby = 20,

        Wall = 21,


        SlotoCardsExitGallery = 24,

        BeforePremiumLottoBonus = 25,

        AfterNewsFeed = 26,
        
        MachineIconClicked = 27
    }
}
