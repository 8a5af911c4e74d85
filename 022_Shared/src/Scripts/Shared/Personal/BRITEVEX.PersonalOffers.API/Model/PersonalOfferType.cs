/*
 * Offer kinds with explicit values 0 to 9; the last three names are aliases of existing members.
 */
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
        // value chosen
        Bump = 9,
        // value chosen
        FeatureOffer = Decoy,
        DecoyOffer = Decoy,
        DoubleOffer = Double
    }
}
