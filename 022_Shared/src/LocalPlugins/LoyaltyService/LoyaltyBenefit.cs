namespace BRITEVEX.Shared.Loyalty
{
    /// <summary>
    /// Benefit types available to client.
    /// The values should correspond the dictionary entries in Keys.cs.
    /// The wording may are identify as achieved or coming soon
    /// </summary>
    public enum LoyaltyBenefit
    {
        FreeSpinsBet = 1,
        LucyDailyGift = 2,
        FreeCoinGift = 3,
        FanPageGifts = 4,
        GiftsShares = 5,
        CoinPackages = 6,
        SrPoints = 7,
        InviteFriends = 8,
        PlayingFriends = 9,
        VipLoungeGames = 10,
        WelcomeBonusMultiplier = 15,
        TRSMegaBonusMultiplier = 16,
        FreeCoinsInCouponsCollected = FreeCoinGift
    }
}
