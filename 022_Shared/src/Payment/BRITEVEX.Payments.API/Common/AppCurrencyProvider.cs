/*
 * Process-wide currency sign and code, null until Initialize runs; each call overwrites both, and
 * only Initialize can set them.
 */
namespace BRITEVEX.Payments.API
{
    public static class AppCurrencyProvider
    {
        public static string CurrencyAsSign { get; private set; }
        public static string CurrencyAsCode { get; private set; }

        public static void Initialize(string currencyAsSign, string currencyAsCode)
        {
            CurrencyAsSign = currencyAsSign;
            CurrencyAsCode = currencyAsCode;
        }
    }
}
