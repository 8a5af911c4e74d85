/*
 * Defines a share payload that can turn itself into Facebook or general social content and names
 * the SharingEvent behind it. The gift-coupon variant adds an evidence token to read and a coupon
 * to write. SharingEvent lists the share triggers with fixed numeric codes.
 */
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
        /// <summary>
        /// This property is set-only: callers can assign the coupon, but this interface gives no
        /// way to read it back.
        /// </summary>
        string GiftCoupon { set; }
    }
    
    /// <summary>
    /// Values are explicit and have gaps (7 to 16, 24, 35 to 49), so a new member needs an unused
    /// number of its own. A member added with no value after SagaJackpotSharing would take 53, and
    /// 0 has no name.
    /// </summary>
    public enum SharingEvent
    {
        Giftless = -1,
        LevelUp = 1,
        /// <summary>
        /// OnLevelUp is an alias of LevelUp (1), so the two cannot both be case labels in one
        /// switch.
        /// </summary>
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
        StarDice = 25, // value chosen
        LuckySpin = 26,
        LottoBonusPremiumRegularBall = 27,
        LottoBonusPremiumSuperBall = 28,
        /// <summary>
        /// Alias of LottoBonusPremiumRegularBall, so its value is also 27.
        /// </summary>
        LottoBonusPremiumMultiplyApplied = LottoBonusPremiumRegularBall,
        DrinksOnUs = 29,
        MysteryGiftSharing = 30,
        FriendScoreboardTopWinSharing = 31, // value chosen
        CollectiblesReceiveCardsSharing = 32,
        CollectiblesFinishSetSharing = 33,
        CollectiblesFinishAlbumSharing = 34,

        BigWin = 50,
        
        AdventuresJackpotSharing = 51,
        SagaJackpotSharing = 52
    }
}
