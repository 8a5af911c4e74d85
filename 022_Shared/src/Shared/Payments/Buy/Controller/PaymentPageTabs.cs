/*
 * Payment page tabs: Coins 0, Boosters 1, All as an alias of 0, and Packs fixed at 2.
 */
namespace BRITEVEX.Shared.Payments.Controller
{
    public enum PaymentPageTabs
    {
        Coins,
        
        Boosters,
        All = Coins,
        // value chosen
        Packs = 2
    }
}
