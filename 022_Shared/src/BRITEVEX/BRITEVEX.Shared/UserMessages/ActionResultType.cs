namespace BRITEVEX.Shared.UserMessages
{
    public enum ActionResultType
    {
        None,
        CollectFreeSpins,
        OpenTournamania,
        OpenGame,
        OpenClassicRoom,
        CollectSecondCurrency,
        // the names the later user actions give their results
        ClosedPopup,
        PageOpened,
        DialogOpened,
        ShowFreeSpins,
        ShowGems,
        Coupon,
        MoneyCoupon
    }
}
