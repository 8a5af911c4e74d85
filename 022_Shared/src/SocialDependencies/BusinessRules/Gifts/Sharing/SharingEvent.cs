/*
 * Sharing events with explicit ids from -2 to 36; 7 to 12, 14 to 16 and 25 have no member,
 * MegabonusSharing aliases MegaBonus (5), and Undefined is 0 though it is declared near the end.
 */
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

        MegabonusSharing = MegaBonus,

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

        FriendScoreboardTopWinSharing = 31, // value chosen

        CollectiblesReceiveSharing = 32,

        CollectiblesFinishSetSharing = 33,

        CollectiblesFinishAlbumSharing = 34,

        // value chosen
        MiniGameAfterPurchaseSharing = 35,

        // value chosen
        Undefined = 0,

        /// <summary>
        /// Every member has an explicit value, so reordering or inserting declarations changes no
        /// number.
        /// </summary>
        CollectiblesAskSharing = 36 // value chosen
    }
}
