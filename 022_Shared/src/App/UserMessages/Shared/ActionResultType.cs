namespace App.UserMessages.Shared
{
    // What a user message's action ended in (ActionResult.Type): nothing, a popup closed, a page or dialog
    // opened, or a reward shown/collected (free spins, gems, coupons).
    public enum ActionResultType
    {
        None,
        ClosedPopup,
        PageOpened,
        DialogOpened,
        ShowFreeSpins,
        ShowGems,
        Coupon,
        MoneyCoupon
    }
}
