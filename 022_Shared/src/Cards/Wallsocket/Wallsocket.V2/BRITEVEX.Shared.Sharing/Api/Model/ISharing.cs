using BRITEVEX.Sharing.API.Model.Facebook;
using BRITEVEX.Sharing.API.Model.Social;

namespace BRITEVEX.Sharing.API.Model
{
    public interface ISharing : IFacebookSharingContentProvider, ISocialSharingContentProvider
    {
        SharingEvent SharingEvent { get; }
    }

    public interface ISharingWithGiftCoupon: ISharing, IFacebookSharingContentProvider, ISocialSharingContentProvider
    {
        string EvidenceToken { get; }
        string GiftCoupon { set; }
    }
    
    public enum SharingEvent
    {
        Giftless = -1,
        LevelUp = 1,
        // The level up's sharing as LevelUpPopupComponent names it.
        OnLevelUp = LevelUp,
        FiveInRow = 2,
        CompleteFreeSpins = 3,
        BonusGame = 4,
        MegaBonus = 5,
        MiniBonusGame = 6,
        SixInRow = 17,
        SevenInRow = 18,
        EightInRow = 19,
        NineInRow = 20,
        TenInRow = 21,
        RespinMegaBonus = 22,
        LottoBonus = 23,
        StarDice = 25, // value chosen: no file of the sources gives it (free in both sharing enums: the other one gives 24 to MachineUnlocked)
        LuckySpin = 26,
        LottoBonusPremiumRegularBall = 27,
        LottoBonusPremiumSuperBall = 28,
        // The premium lotto's regular ball (its multiplier applied to the win) as LottoBonusPremiumRegularBallSharing names it.
        LottoBonusPremiumMultiplyApplied = LottoBonusPremiumRegularBall,
        DrinksOnUs = 29,
        MysteryGiftSharing = 30,
        FriendScoreboardTopWinSharing = 31, // value chosen: no file of the sources gives it (the gap between 30 and 32)
        CollectiblesReceiveCardsSharing = 32,
        CollectiblesFinishSetSharing = 33,
        CollectiblesFinishAlbumSharing = 34,

        BigWin = 50,
        
        AdventuresJackpotSharing = 51,
        SagaJackpotSharing = 52
    }
}
