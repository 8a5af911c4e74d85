namespace BRITEVEX.Shared.Payments.Controller
{
    public enum PaymentPageTabs
    {
        Coins,
        
        Boosters,
        // The store opened on its first tab, as OpenGiftPageCommand names it.
        All = Coins,
        // The packs tab the arena's InAppMessageController opens when GameFeature.LightitoPacks is on.
        // value chosen: no file of the sources gives it
        Packs = 2
    }
}
