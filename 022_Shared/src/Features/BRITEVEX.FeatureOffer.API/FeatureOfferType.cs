/*
 * Feature offer kinds with fixed values from 0 to 12. The short names are aliases, for example
 * Blast for BlastOffer (1) and CashGift for SecondCurrency (3).
 */
namespace BRITEVEX.FeatureOffer.API
{
    public enum FeatureOfferType
    {
        Unknown = 0,
        BlastOffer = 1,
        HintOffer = 2,
        SecondCurrency = 3,
        RunOutOfSecondCurrency = 4,
        RollingOffer = 5,
        DecoyOffer = 6,
        Decoy = DecoyOffer,
        DoorsOffer = 7,
        DoubleOffer = 8,
        PuzzleGameOutOfGemsOffer = 9,
        ShinyTreeOffer = 10,
        // value chosen
        Sale = 11,
        Jackpot = 12,
        Blast = BlastOffer,
        HoHints = HintOffer,
        DoorsTickets = DoorsOffer,
        CashGift = SecondCurrency
    }
}
