namespace BRITEVEX.Shared.Payments.Controller
{
    public enum PaymentPageTabs
    {
        Coins,
        
        Boosters
    }
}
