/*
 * Decides whether the second-currency balance covers a price, optionally triggering a
 * run-out-of-currency offer first. Execute checks the balance; if it falls short and
 * handleRoogFlow is set, it passes the shortfall to the feature-offer service, awaits it, then
 * checks the balance again, so a purchase made through that offer counts. Without handleRoogFlow
 * the second check just repeats the first.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Evtero.Dev;
using BRITEVEX.FeatureOffer.API;
using BRITEVEX.Payments.API.Contracts.View;
using BRITEVEX.Payments.API.Model;
using BRITEVEX.SecondCurrency.API;

namespace BRITEVEX.Shared.Payments.Command
{
    public class CheckPurchaseWithSecondCurrencyAvailabilityCommand
    {
        private readonly IFeatureOfferService _featureOfferService;
        private readonly ISecondCurrencyBalanceService _secondCurrencyBalance;

        public CheckPurchaseWithSecondCurrencyAvailabilityCommand(
            IFeatureOfferService featureOfferService,
            ISecondCurrencyBalanceService secondCurrencyBalance,
            IPaymentPopups paymentPopups)
        {
            _featureOfferService = featureOfferService;
            _secondCurrencyBalance = secondCurrencyBalance;
        }

        public async Task<bool> Execute(double price, int transactionSourceType, CurrencyId currencyId, 
            bool handleRoogFlow)
        {
            if (IsEnoughBalanceForPurchase(price, currencyId))
            {
                return true;
            }
            
            if (handleRoogFlow)
            {
                // Example: price 120 and balance 100 give a shortfall of 20; the cast to long
                // drops any fraction, so 20.7 becomes 20.
                var missingValue = price - _secondCurrencyBalance.GetCurrencyBalance(currencyId);
                await HandleNotEnoughCurrency((long)missingValue, transactionSourceType);
            }
            
            // Read again after the offer, since it may have changed the balance.
            return IsEnoughBalanceForPurchase(price, currencyId);
        }

        private bool IsEnoughBalanceForPurchase(double cost, CurrencyId currencyId)
        {
            var balance = _secondCurrencyBalance.GetCurrencyBalance(currencyId);
            // Equal cost and balance count as enough.
            return cost - balance <= 0;
        }

        private Task HandleNotEnoughCurrency(long missingValue, int transactionSourceType)
        {
            Log.Info("Triggering RunOutOfGems offer.");
            var data = new FeatureOfferSecondCurrencyData(
                FeatureOfferTrigger.RunOutOfSecondCurrency,
                FeatureOfferType.RunOutOfSecondCurrency,
                missingValue,
                ConvertOriginalSourceType(transactionSourceType),
                FeatureOfferDisplayType.AboveAndImmediately);
            
            // Runs without a cancellation token, so the await in Execute lasts until the offer
            // flow finishes.
            return _featureOfferService.Trigger(data, CancellationToken.None);
        }

        private int ConvertOriginalSourceType(int originalTransactionSourceType)
        {
            // The int is taken as a TransactionSourceType, mapped to its run-out-of-currency
            // counterpart and returned as an int.
            return (int) SecondCurrency.API.Converter.TransactionSourceTypeConverter
                .ConvertToRunOutOfSecondCurrencyTransactionSourceType((TransactionSourceType) originalTransactionSourceType);
        }
    }
}
