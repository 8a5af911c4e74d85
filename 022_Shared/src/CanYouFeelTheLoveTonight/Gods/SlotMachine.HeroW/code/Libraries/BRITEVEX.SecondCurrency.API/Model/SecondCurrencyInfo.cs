/*
 * Immutable pair of a currency id and its balance, both set once in the constructor with no range
 * check, so a negative balance is stored as given.
 */
using BRITEVEX.Payments.API.Model;

namespace BRITEVEX.SecondCurrency.API.Model
{
    public class SecondCurrencyInfo
    {
        public CurrencyId CurrencyId { get; }
        public double Balance { get; }

        public SecondCurrencyInfo(CurrencyId currencyId, double balance)
        {
            CurrencyId = currencyId;
            Balance = balance;
        }
    }
}
