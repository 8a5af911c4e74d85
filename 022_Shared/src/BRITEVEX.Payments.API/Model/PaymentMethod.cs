namespace BRITEVEX.Payments.API.Model
{
    /// <summary>
    /// перечисления для поставщиков пейментов
    /// </summary>
    public enum PaymentMethod
    {
        Facebook = 1,
        PayPal = 2,
        FbCreditGift = 3,
        Offer = 4,
        Apple = 5,
        AppleIPad = 6,
        GooglePlus = 7,
        Android = 8,
        Mobage = 9,
        Odnoklassniki = 10,
        Flurry = 11,
        AmazonAppStore = 12,
        Spil = 13,
        MM = 14,
        Votes = 15,
        YahooGames = 16,
        TrialPay = 17,
        MicrosoftAppStore = 18,
        Optimal = 19,
        Stripe = 20,
        Appland = 22,

        /// <summary>
        /// Promise Pay
        /// </summary>
        Pras = 22,

        /// <summary>
        /// Only for test
        /// </summary>
        FakePurchase = 100, 
    }
}
