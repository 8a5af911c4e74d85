/*
 * Numbers payment methods; WindowsPhoneStore equals WindowsStore (18) and Appland equals
 * GooglePlayMarket (8), so neither pair can be told apart.
 */
namespace SYDENOR.Common.Model
{
    public enum PaymentMethods
    {
        Default				= 0,
        AppStore			= 5,
        GooglePlayMarket	= 8,
        Odnoklassniki		= 10,
        AmazonAppStore		= 12,
        SpilGames			= 13,
        Mailru     			= 14,
        YahooJapan			= 16,
        WindowsPhoneStore	= 18,
        WindowsStore		= 18,
        Appland				= 8,
    }
}
