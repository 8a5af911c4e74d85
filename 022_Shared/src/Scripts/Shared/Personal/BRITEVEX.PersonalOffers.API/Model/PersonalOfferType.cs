namespace BRITEVEX.PersonalOffers.API.Model
{
    // ReSharper disable once InconsistentNaming
    public enum PersonalOfferType
    {
        Unknown = 0,
        Regular = 1,
        Decoy = 2,
        RegularFacelift = 3,
        Double = 4,
        Rolling = 5,
        QuickBuy = 6,
        Special = 7,
        PaymentPage = 8,
        // the offer a personal offer lobby poster shows (LobbyBannerPostersProvider). value chosen: no file of the sources gives it
        Bump = 9,
        // PersonalOfferButtonController: the offer shown as a feature offer (its decoy offer), as PersonalOfferRootController
        // maps Decoy to FeatureOfferType.DecoyOffer. value chosen: no file of the sources gives it
        FeatureOffer = Decoy,
        // the names the in-app message's offer actions give the decoy and double offers
        DecoyOffer = Decoy,
        DoubleOffer = Double
    }
}
