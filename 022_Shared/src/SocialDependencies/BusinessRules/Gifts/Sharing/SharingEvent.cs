namespace BRITEVEX.Shared.Gifts.Model.Sharings
{
    public enum SharingEvent
    {
        SpecialPromotion = -2,

        Giftless = -1,

        LevelUp = 1,

        FiveInRow = 2,

        CompleteFreeSpins = 3,

        BonusGame = 4,

        MegaBonus = 5,

        MegabonusSharing = MegaBonus, // name MegaBonusSharing uses

        MiniBonusGame = 6,

        MegaWin = 13,
        
        SixInRow = 17,
        
        SevenInRow = 18,
        
        EightInRow = 19,
        
        NineInRow = 20,
        
        TenInRow = 21,

        RespinMegaBonus = 22,

        LottoBonus = 23,
        
        MachineUnlocked = 24,
        
        LuckySpin = 26,

        LotteryPremiumSharing = 27,

        SuperLotteryPremiumSharing = 28,

        DrinksOnUsSharing = 29,

        MysteryGiftSharing = 30,

        FriendScoreboardTopWinSharing = 31, // value chosen: no file of the sources gives it (the gap between 30 and 32)

        CollectiblesReceiveSharing = 32,

        CollectiblesFinishSetSharing = 33,

        CollectiblesFinishAlbumSharing = 34,

        // the sharing of a mini game won after a purchase; value chosen: no file of the sources gives it
        MiniGameAfterPurchaseSharing = 35,

        // a sharing no server event stands for (StarDiceBonusSharing); value chosen: no file of the sources gives it
        Undefined = 0,

        CollectiblesAskSharing = 36 // value chosen: no file of the sources gives it (next free after the collectibles' sharings; CollectiblesAskCardSharing)
    }
}
