/*
 * Send-gift triggers; CollectSpin aliases BigWin (2) and Coupon aliases CollectCoupon (0).
 */
namespace BRITEVEX.Gifts.API.Model
{
    public enum SendGiftsTrigger
    {
        CollectCoupon = 0,
        BackToLobby = 1,
        BigWin = 2,
        CollectSpin = BigWin,
        Coupon = CollectCoupon
    }
}
