/*
 * Enumerates loyalty benefits with explicit numbers. The values jump from 10 to 15 and from 16 to
 * 24, and no member is 0, so default(LoyaltyBenefit) matches no named benefit.
 */
namespace BRITEVEX.Trs.API.Model.Loyalty
{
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
	    TRSLottoBonusFreeMultiplier = 24,
	    TRSLottoBonusPremiumMultiplier = 25
    }
}
