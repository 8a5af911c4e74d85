/*
 * Tells the payment UI which after-purchase bonus, DrinkOnUs or LuckySpin, each payment option
 * carries, combining the option's bonus flags with the matching game feature switch. All three
 * queries read the page through PaymentPageCacheService, which may load it. The service re-raises
 * the cache's DataUpdated event so listeners know to ask again, and Dispose removes that cache
 * subscription.
 */
using System;
using System.Threading.Tasks;
using BRITEVEX.Payments.API.Model;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Contracts.Segments;

namespace BRITEVEX.Shared.Payments.Service
{
    using GameFeature = BRITEVEX.Shared.API.Model.Lobby.GameFeature;

    /// <summary>
    ///     Defines methods for indication required for Payment Page.
    /// </summary>
    public class AfterPurchaseBonusIndicatorsService : IDisposable, IAfterPurchaseBonusIndicatorsService
    {
        private readonly GameSession _gameSession;
        private readonly PaymentPageCacheService _paymentPageCacheService;
        public event Action DataUpdated = () => { };

        public AfterPurchaseBonusIndicatorsService(GameSession gameSession, PaymentPageCacheService paymentPageCacheService)
        {
            _gameSession = gameSession;
            _paymentPageCacheService = paymentPageCacheService;
            _paymentPageCacheService.DataUpdated += OnPaymentPageDataUpdated;
        }

        private void OnPaymentPageDataUpdated()
        {
            DataUpdated?.Invoke();
        }

        public async Task<AfterPurchaseBonusType[]> GetBonusIndicatorsData()
        {
            PaymentPage<BonusData> paymentPage = await _paymentPageCacheService.GetPaymentPageData();
            if (paymentPage == null)
            {
                // Without a page, six entries are returned, each holding the enum's default value.
                return new AfterPurchaseBonusType[6];
            }

            var bonusIndicatorsData = new AfterPurchaseBonusType[paymentPage.options.Count];

            for (var i = 0; i < paymentPage.options.Count; i++)
            {
                // An option whose entry, SKU data or bonus data is missing gets None instead of
                // failing.
                if (!IsOptionsDataValid(paymentPage, i))
                {
                    bonusIndicatorsData[i] = AfterPurchaseBonusType.None;

                    continue;
                }

                BonusData data = paymentPage.options[i].skuData.data;
                // DrinkOnUs takes precedence over LuckySpin. Both flags on with both features
                // enabled gives DrinkOnUs, while cocktail on with its feature disabled and mgap on
                // with its feature enabled gives LuckySpin.
                bonusIndicatorsData[i] = data.cocktailBonusOn && _gameSession.IsFeatureEnabled(GameFeature.PAYMENT_PAGE_COCKTAIL_BONUS) ? AfterPurchaseBonusType.DrinkOnUs
                    : data.mgapOn && _gameSession.IsFeatureEnabled(GameFeature.PAYMENT_PAGE_MGAP_BONUS) ? AfterPurchaseBonusType.LuckySpin
                    : AfterPurchaseBonusType.None;
            }

            return bonusIndicatorsData;
        }

        public async Task<bool> HasActiveBonus(AfterPurchaseBonusType bonusType)
        {

            PaymentPage<BonusData> paymentPage = await _paymentPageCacheService.GetPaymentPageData();
            if (paymentPage == null)
            {
                return false;
            }

            // True if any option has the bonus flag and the matching feature is enabled; bonus
            // types other than these two give false.
            switch (bonusType)
            {
                case AfterPurchaseBonusType.DrinkOnUs:
                    return _gameSession.IsFeatureEnabled(GameFeature.PAYMENT_PAGE_COCKTAIL_BONUS) && paymentPage?.options.Find(i => i?.skuData?.data?.cocktailBonusOn == true) != null;
                case AfterPurchaseBonusType.LuckySpin:
                    return _gameSession.IsFeatureEnabled(GameFeature.PAYMENT_PAGE_MGAP_BONUS) && paymentPage?.options.Find(i => i?.skuData?.data?.mgapOn == true) != null;
            }

            return false;
        }

        public async Task<bool> HasActiveBonusByOption(AfterPurchaseBonusType bonusType, int optionId)
        {
            // optionId is 1-based, so option 1 maps to index 0, and 0 or anything past the option
            // count returns false.
            int index = optionId - 1;

            PaymentPage<BonusData> paymentPage = await _paymentPageCacheService.GetPaymentPageData();
            if (paymentPage == null || index < 0 || index >= paymentPage.options.Count)
            {
                return false;
            }

            if (IsOptionsDataValid(paymentPage, index))
            {
                switch (bonusType)
                {
                    case AfterPurchaseBonusType.DrinkOnUs:
                        return _gameSession.IsFeatureEnabled(GameFeature.PAYMENT_PAGE_COCKTAIL_BONUS) && paymentPage.options[index].skuData.data.cocktailBonusOn;
                    case AfterPurchaseBonusType.LuckySpin:
                        return _gameSession.IsFeatureEnabled(GameFeature.PAYMENT_PAGE_MGAP_BONUS) && paymentPage.options[index].skuData.data.mgapOn;
                }
            }

            return false;
        }

        /// <summary>
        /// Takes a list index in the optionId parameter and returns true only when the option, its
        /// SKU data and its bonus data are all non-null.
        /// </summary>
        private bool IsOptionsDataValid(PaymentPage<BonusData> paymentPage, int optionId)
        {
            Option<BonusData> option1 = paymentPage.options[optionId];
            if (option1 == null)
            {
                return false;
            }

            SkuData<BonusData> skuData = option1.skuData;
            if (skuData == null)
            {
                return false;
            }

            BonusData json = skuData.data;
            if (json == null)
            {
                return false;
            }

            BonusData data = json;
            return data != null;
        }

        public void Dispose()
        {
            // Unsubscribing matters because the cache service holds this handler and would keep
            // invoking it after disposal.
            _paymentPageCacheService.DataUpdated -= OnPaymentPageDataUpdated;
        }
    }
}
