/*
 * Computes a coins-per-dollar ratio from one of three sources: the discounted payment page, the
 * active personal offer, or the piggy bank. Each source produces a coin amount and a price, and
 * CalculateCoinsPerDollar turns them into the ratio. Unknown types, missing data and zero prices
 * are logged and return -1 instead of throwing. The piggy-bank path caches the piggy data, its
 * payment page and the experience they were fetched for. The payment-page path runs that refresh
 * first, so the cached piggy price can choose which option to measure.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Linq.Extras;
using PaymentPageTemplate.API;
using SYDENOR.Common;
using BRITEVEX.Contracts.UserInfo;
using BRITEVEX.Payments.API.Contracts.Service;
using BRITEVEX.Payments.API.Model;
using BRITEVEX.PersonalOffers.API.Model;
using BRITEVEX.PersonalOffers.API.Service;
using BRITEVEX.PiggyBank.API.Model;
using BRITEVEX.PiggyBank.API.Service;

namespace BRITEVEX.Machines.CoinsPerDollar.Service
{
    public class CoinsPerDollarService : ICoinsPerDollarService
    {
        private const string PiggyError = "Piggy bank data can't be retrieved!";
        /// <summary>
        /// Callers must check for this sentinel, because it stands for every handled failure:
        /// unknown type, missing data or zero price.
        /// </summary>
        private const double NotValidCoinsPerDollar = -1.0;
        private readonly IPaymentSystem _paymentSystem;
        private readonly IUserInfoProvider _userInfoProvider;
        private readonly IPersonalOffersService _personalOffers;
        private readonly IPiggyBankService _piggyBankService;
        private readonly IPaymentPageTemplateService _paymentPageTemplateService;
        /// <summary>
        /// The experience the piggy caches were last used with. Together with the null caches, this
        /// starting value makes the first GetPiggyBank call fetch.
        /// </summary>
        private Experience _experienceCache = Experience.Zero;
        private PaymentPage<object> _piggyPageCache;
        private TwoPiggiesModel _piggyBankCache;

        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("CoinsPerDollarService", null);

        public CoinsPerDollarService(IPaymentSystem paymentSystem, IUserInfoProvider userInfoProvider,
            IPersonalOffersService personalOffers, IPiggyBankService piggyBankService,IPaymentPageTemplateService paymentPageTemplateService)
        {
            _paymentSystem = paymentSystem;
            _userInfoProvider = userInfoProvider;
            _personalOffers = personalOffers;
            _piggyBankService = piggyBankService;
            _paymentPageTemplateService = paymentPageTemplateService;
        }

        public async Task<double> GetCoinsPerDollar(CoinsPerDollarType type)
        {
            switch (type)
            {
                case CoinsPerDollarType.PaymentPage:
                    return await GetPaymentPage();
                case CoinsPerDollarType.PersonalOffer:
                    return await GetPersonalOffer();
                case CoinsPerDollarType.PiggyBank:
                    return await GetPiggyBank();
                default:
                    return NotValidCoinsPerDollar;
            }
        }

        private async Task<double> GetPaymentPage()
        {
            var paymentPage = await _paymentSystem.GetPaymentPage<BonusData>(PaymentPageType.FlatDiscounted);

            if (paymentPage == null)
            {
                Log.Error("Payment page data can't be retrieved!");
                return NotValidCoinsPerDollar;
            }

            // The ratio is discarded here. The call only refreshes _piggyPageCache, which drives
            // the option choice below.
            await GetPiggyBank();

            // The option priced closest to the piggy's first option is chosen. For example, with a
            // piggy cost of 4.99 and options at 1.99, 4.99 and 9.99, the 4.99 option is picked.
            // Without a piggy page, the option flagged as default is used.
            var defaultPage = _piggyPageCache != null
                ? paymentPage.options.MinBy(o => Math.Abs(o.cost - _piggyPageCache.options[0].cost))
                : paymentPage.options.Find(o => o.defaultOption);

            return CalculateCoinsPerDollar(defaultPage.quantity, defaultPage.cost);
        }

        private async Task<double> GetPersonalOffer()
        {
            var personalOffer = _personalOffers.ActiveOffer;
            // Only a non-empty offer that has not expired counts. When it has no coins benefit,
            // coins becomes 0, which gives a ratio of 0 rather than -1.
            if (personalOffer != PersonalOfferModel.Empty && !personalOffer.HasExpired)
            {
                var lowestPriceModel = await _paymentPageTemplateService.GetPaymentPageById(personalOffer.PaymentPageId);
                var benefitData = lowestPriceModel.FirstPaymentOption.GetMainBenefits<PaymentPageTemplate.API.Model.Benefits.PaymentPageTemplateBenefitDataCoinsModel>().FirstOrDefault();
                var coins = benefitData?.Amount ?? 0;
                var price = lowestPriceModel.FirstPaymentOption.Cost;
                return CalculateCoinsPerDollar(coins, price);
            }

            return NotValidCoinsPerDollar;
        }

        private async Task<double> GetPiggyBank()
        {
            // Data is fetched again when the player's experience has changed since the last
            // successful calculation or when either cache is empty. Both requests run at the same
            // time.
            if (!_experienceCache.Equals(_userInfoProvider.Experience) || _piggyPageCache == null || _piggyBankCache == null)
            {
                var piggyBankTask = _piggyBankService.RefreshPiggyBank();
                var piggyPageTask = _paymentSystem.GetPaymentPageForPiggy();
                await Task.WhenAll(piggyBankTask, piggyPageTask);

                if (piggyBankTask.IsCompleted && !piggyBankTask.IsFaulted && piggyPageTask.IsCompleted && !piggyPageTask.IsFaulted)
                {
                    // Both caches are replaced together, so the piggy data and its page always
                    // come from the same refresh.
                    _piggyPageCache = piggyPageTask.Result;
                    _piggyBankCache = _piggyBankService.Data;
                }
                else
                {
                    Log.Error($"{PiggyError} : can't get Piggy data or Payment Page!");
                    return NotValidCoinsPerDollar;
                }
            }

            if (_piggyPageCache != null && _piggyBankCache != null)
            {
                // For example, TotalCoins 50000 with a first-option cost of 5 gives 10000 coins
                // per dollar.
                _experienceCache = _userInfoProvider.Experience;
                return CalculateCoinsPerDollar(_piggyBankCache.TotalCoins, _piggyPageCache.options[0].cost);
            }

            Log.Error($"{PiggyError} : Piggy data is null!");
            return NotValidCoinsPerDollar;
        }

        private double CalculateCoinsPerDollar(double amount, double price)
        {
            // This guard returns -1 instead of letting the division produce infinity or NaN, for
            // example 1000 coins at price 0.
            if (price.Equals(0))
            {
                Log.Error("Item price can't be zero");
                return NotValidCoinsPerDollar;
            }

            return amount / price;
        }
    }
}
