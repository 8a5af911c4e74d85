/*
 * Two payment-method enums: PaymentMethod numbers each method from 1 to 18, and PaymentMethods
 * adds Default 0 and reuses 5, 6, 8, 12 and 18, so a value keeps its number when cast from one
 * enum to the other.
 */
namespace BRITEVEX.Shared.Payments.Model
{
    public enum PaymentMethod
    {
        Facebook = 1,
        
        PayPal = 2,

        FbCreditGift = 3,

        Offer = 4,

        // windows store id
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
    }

    /// <summary>
    /// Represents payment method id in client
    /// </summary>
    public enum PaymentMethods
    {
        Default = 0,
        
        // windows store id
        AppStore = 5,
        AppStoreIPad = 6,

        /// <summary>
        /// 8 matches PaymentMethod.Android, so a cast between the two enums maps GooglePlayMarket
        /// to Android and back.
        /// </summary>
        GooglePlayMarket = 8,
        
        AmazonAppStore = 12,
        
        WindowsPhoneStore = 18,
    }
}
