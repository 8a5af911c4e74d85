namespace BRITEVEX.Shared.Payments.Controller
{
    public enum PaymentPageTabs
    {
        Coins,
        
        Boosters,
        // The store opened on its first tab, as OpenGiftPageCommand names it.
        All = Coins
    }
}
