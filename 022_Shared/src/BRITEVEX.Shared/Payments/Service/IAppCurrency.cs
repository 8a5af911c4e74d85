/*
 * Gives the app's currency both as a display sign and as a code.
 */
namespace BRITEVEX.Shared.Payments.Service
{
    public interface IAppCurrency
    {
        string CurrencyAsSign { get; }
        string CurrencyAsCode { get; }
    }
}
