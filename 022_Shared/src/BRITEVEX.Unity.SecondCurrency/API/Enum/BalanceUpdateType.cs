/*
 * Balance update kinds in which AfterPurchase and SecondCurrencyBoughtClient both equal
 * WithAnimation (1), and Increment equals UserAction (2).
 */
namespace BRITEVEX.SecondCurrency.API.Enum
{
    public enum BalanceUpdateType
    {
        Silent = 0,
        WithAnimation = 1,
        AfterPurchase = WithAnimation,
        SecondCurrencyBoughtClient = AfterPurchase,
        // value chosen
        UserAction = 2,
        Increment = UserAction,
    }
}
