namespace BRITEVEX.Gifts.API.Model
{
    public enum SendGiftsTrigger
    {
        CollectCoupon = 0,
        BackToLobby = 1,
        BigWin = 2,
        // The spin's mega win collected, as HandlePostMegaWinPopupsCommand names the trigger after the mega-win popups: the big-win trigger.
        CollectSpin = BigWin,
        // CollectCouponUserAction's name for a coupon collected (the collect-coupon trigger).
        Coupon = CollectCoupon
    }
}
