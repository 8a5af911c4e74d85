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
        Decoy = DecoyOffer, // PersonalOfferButtonController's name
        DoorsOffer = 7,
        DoubleOffer = 8,
        PuzzleGameOutOfGemsOffer = 9,
        ShinyTreeOffer = 10,
        // the sale and jackpot offers OpenPaymentPageCommandBase triggers when the store is left without a purchase.
        // value chosen: no file of the sources gives it
        Sale = 11,
        Jackpot = 12,
        // the names the in-app message's offer actions give the offers
        Blast = BlastOffer,
        HoHints = HintOffer,
        DoorsTickets = DoorsOffer,
        // OpenSecondCurrencyUserAction's name for the second currency's offer
        CashGift = SecondCurrency
    }
}
