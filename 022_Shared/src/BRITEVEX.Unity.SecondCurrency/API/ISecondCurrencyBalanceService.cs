/*
 * Balance service contract. RefreshBalance is awaited with an update kind, and GetCurrencyBalance
 * reads one currency synchronously. Two events report changes: one carries a SecondCurrencyInfo,
 * the other the balance, currency id and update kind.
 */
using BRITEVEX.Payments.API.Model;
using BRITEVEX.SecondCurrency.API.Enum;
using BRITEVEX.SecondCurrency.API.Model;
using System;
using System.Threading.Tasks;

namespace BRITEVEX.SecondCurrency.API
{
    public interface ISecondCurrencyBalanceService
    {
        event Action<SecondCurrencyInfo> SecondCurrencyChanged;

        Task RefreshBalance(BalanceUpdateType type);

        double GetCurrencyBalance(CurrencyId currencyId);

        event Action<double, CurrencyId, BalanceUpdateType> OnBalanceChanged;
    }
}
