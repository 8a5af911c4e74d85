/*
 * Copies the app currency's sign and code into the static AppCurrencyProvider when executed, so
 * readers of that provider see this currency afterwards.
 */
using BRITEVEX.Payments.API;
using BRITEVEX.Shared.Payments.Service;


namespace BRITEVEX.Arena.Init
{
    public class SetAppCurrencyCommand : ISetAppCurrencyCommand
    {
        private readonly IAppCurrency _appCurrency;

        public SetAppCurrencyCommand(IAppCurrency appCurrency)
        {
            _appCurrency = appCurrency;
        }

        public void Execute()
        {
            AppCurrencyProvider.Initialize(_appCurrency.CurrencyAsSign, _appCurrency.CurrencyAsCode);
        }
    }
}
