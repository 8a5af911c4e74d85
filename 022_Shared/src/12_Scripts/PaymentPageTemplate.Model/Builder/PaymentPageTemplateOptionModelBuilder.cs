/*
 * Assembles a payment option model from an option DTO in fixed steps. It validates the DTO, builds
 * and sorts its benefit models, derives discount and sale-indication flags from feature switches
 * and prices, then collects optional prices in other currencies. Benefit conversion goes to the
 * injected benefit model builder, feature checks to the feature provider, and balance lookups to
 * the second currency balance service. Failing validation, or ending with no benefits, returns the
 * option model's Empty instance.
 */
using System.Collections.Generic;
using System.Linq;
using PaymentPageTemplate.API.Model;
using PaymentPageTemplate.API.Model.Benefits;
using PaymentPageTemplate.Api.Response;
using BRITEVEX.Payments.API.Model;
using SM.Segmentation.API;
using BRITEVEX.SecondCurrency.API;

namespace PaymentPageTemplate.Model.Builder
{
    public class PaymentPageTemplateOptionModelBuilder : IPaymentPageTemplateOptionModelBuilder
    {
        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("PaymentPageTemplateOptionModelBuilder");

        private readonly IPaymentPageTemplateBenefitModelBuilder _benefitModelBuilder;
        private readonly IFeatureProvider _featureProvider;
        private readonly ISecondCurrencyBalanceService _secondCurrencyBalanceService;

        public PaymentPageTemplateOptionModelBuilder(IPaymentPageTemplateBenefitModelBuilder benefitModelBuilder,
            IFeatureProvider featureProvider, ISecondCurrencyBalanceService secondCurrencyBalanceService)
        {
            _benefitModelBuilder = benefitModelBuilder;
            _featureProvider = featureProvider;
            _secondCurrencyBalanceService = secondCurrencyBalanceService;
        }

        public PaymentPageTemplateOptionModel Build(PaymentPageTemplateOptionDto optionDto)
        {
            //Validate args
            if (!Validate(optionDto))
                return PaymentPageTemplateOptionModel.Empty;

            //Build benefits
            var benefits = optionDto.mainBundleItems
                .Select(benefitDto => _benefitModelBuilder.Build(benefitDto))
                .Where(benefitModel => benefitModel != PaymentPageTemplateBenefitModel.Empty)
                .OrderBy(benefitModel => benefitModel.PositionId)
                .ToArray();

            // Benefits returned as the Empty benefit model are dropped before sorting by
            // PositionId. OrderBy is stable, so benefits with equal positions keep their DTO
            // order. If every item was dropped, the option is rejected.
            if (benefits.Length == 0)
            {
                Log.Error("benefits array is EMPTY after sort");
                return PaymentPageTemplateOptionModel.Empty;
            }

            var isDiscountEnabled = _featureProvider.IsFeatureIdEnabled(GameFeatureString.PriceDiscount);

            //Clearly define if the Price Discount is enabled
            bool isDiscountEnabledForOption =
                isDiscountEnabled && optionDto.oldCost > 0 && optionDto.oldCost > optionDto.cost;

            //Clearly define if sale indication for Button and Badge are enabled
            bool enableSaleIndicationButton =
                isDiscountEnabledForOption &&
                _featureProvider.IsFeatureIdEnabled(GameFeatureString.PriceDiscountButtonIndication) &&
                optionDto.priceSale > 0;

            // Example: with PriceDiscount on, oldCost 100 and cost 80, the discount flag is true,
            // and the badge flag also needs PriceDiscountBadgeIndication on and priceSale above 0.
            // With oldCost 0, or oldCost equal to cost, both indication flags are false whatever
            // their switches say.
            bool enableSaleIndicationBadge =
                isDiscountEnabledForOption &&
                _featureProvider.IsFeatureIdEnabled(GameFeatureString.PriceDiscountBadgeIndication) &&
                optionDto.priceSale > 0;

            //Build Optional Prices models
            var prices = GetOptionalPrices(optionDto.prices);

            return new PaymentPageTemplateOptionModel(
                benefits,
                optionDto.cost,
                optionDto.oldCost,
                optionDto.mobileProductName,
                optionDto.pageAttributeId,
                optionDto.paymentOptionId,
                optionDto.paymentPageId,
                optionDto.priceSale,
                isDiscountEnabledForOption,
                enableSaleIndicationButton,
                enableSaleIndicationBadge,
                optionDto.currencyId,
                prices);
        }

        /// <summary>
        /// Rejects a null DTO, a null or empty mainBundleItems array and a negative cost; a cost of
        /// zero is allowed.
        /// </summary>
        private static bool Validate(PaymentPageTemplateOptionDto optionDto)
        {
            //Validate arguments
            if (optionDto == null)
            {
                Log.Error("Option dto is NULL");
                return false;
            }

            if (optionDto.mainBundleItems == null)
            {
                Log.Error("mainBenefits array in option dto is NULL");
                return false;
            }

            if (optionDto.mainBundleItems.Length == 0)
            {
                Log.Error("mainBenefits array in option dto is EMPTY");
                return false;
            }

            // Only USD options need a non-empty mobile product name; options in any other currency
            // skip both checks.
            if (optionDto.currencyId == CurrencyId.Usd)
            {
                if (optionDto.mobileProductName == null)
                {
                    Log.Error("mobileProductName in option dto is NULL.");
                    return false;
                }

                if (optionDto.mobileProductName.Length == 0)
                {
                    Log.Error("mobileProductName in option dto is EMPTY.");
                    return false;
                }
            }

            if (optionDto.cost < 0)
            {
                Log.Error("The option cost has NEGATIVE value");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Get Optional Prices for options according to UX Logic.
        /// </summary>
        /// <param name="prices">Prices are taken from the SKUDataMetadata.</param>
        /// <returns>Optional Prices for options.</returns>
        private Dictionary<CurrencyId, OptionalPrice> GetOptionalPrices(PaymentPagePriceDto[] prices)
        {
            // Keyed by currency, so each currency can appear once: Dictionary.Add throws if two
            // entries have first items in the same currency. An empty prices array gives an empty
            // dictionary.
            var res = new Dictionary<CurrencyId, OptionalPrice>();

            foreach (var price in prices)
            {
                //Only first price item will be processed
                if (price.priceItems.Length == 0)
                    continue;

                //If any USD price is in Optional Price (can be only in the first price item), it will be omitted.
                var priceItem = price.priceItems[0];
                // Only the first item of each entry is read. A USD first item drops the whole
                // entry, and later items are never inspected even if they hold another currency.
                if (priceItem.currencyId == CurrencyId.Usd)
                    continue;

                //Validate priceItem
                if (!ValidateOptionalPriceItem(priceItem))
                    continue;

            
                // Example: a balance of 50 against a cost of 60 gives false, and a balance of 60
                // gives true. The price is added in both cases; only the flag differs.
                var isEnoughBalance = _secondCurrencyBalanceService.GetCurrencyBalance(priceItem.currencyId) >= priceItem.cost;

                var opt = new OptionalPrice(priceItem.cost, priceItem.oldCost, priceItem.currencyId, isEnoughBalance);
                res.Add(priceItem.currencyId, opt);
            }

            return res;
        }

        /// <summary>
        /// Rejects a null item and a negative cost or oldCost, while zero is valid for both. A
        /// rejected item skips only its own price entry, not the whole option.
        /// </summary>
        private static bool ValidateOptionalPriceItem(PriceItemDto priceItem)
        {
            //Validate arguments
            if (priceItem == null)
            {
                Log.Error("The Optional Price is NULL");
                return false;
            }

            if (priceItem.cost < 0)
            {
                Log.Error("The Optional Price cost has NEGATIVE value");
                return false;
            }

            if (priceItem.oldCost < 0)
            {
                Log.Error("The Optional Price oldCost has NEGATIVE value");
                return false;
            }

            return true;
        }
    }
}
