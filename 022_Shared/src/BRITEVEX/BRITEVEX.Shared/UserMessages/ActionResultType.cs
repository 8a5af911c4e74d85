/*
 * Outcome of a user message action, numbered implicitly from None 0 to MoneyCoupon 12. Its first
 * three members match InAppResultType's names and values.
 */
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
        ClosedPopup,
        PageOpened,
        DialogOpened,
        ShowFreeSpins,
        ShowGems,
        Coupon,
        MoneyCoupon
    }
}
