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

        // In a machine (pulled with the game id as the event's value); the server's numbers are not in the sources.
        Slot = 6,

        // Forced in a machine even while the user spins.
        EnterAmount = 7,

        DailyDashLucy = 18,

        SweepstakesGallery = 19,

        ClanLobby = 20,

        Wall = 21,


        SlotoCardsExitGallery = 24,

        BeforePremiumLottoBonus = 25,

        // LottoBonusPremiumController's name for the same trigger (its RequestBeforePremiumLottoBonusInApps pulls it)
        LottoBonusWon = BeforePremiumLottoBonus,

        AfterNewsFeed = 26,
        
        MachineIconClicked = 27
    }
}
