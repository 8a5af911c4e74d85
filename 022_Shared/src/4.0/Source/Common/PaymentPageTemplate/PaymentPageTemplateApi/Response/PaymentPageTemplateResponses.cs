/*
 * Shape of the reply that both payment page calls deserialize into. A page holds a UI content
 * asset id, a comfort zone position and card holders. Each holder sits at a position and contains
 * cards, and each card lists purchasable options plus bundled benefits. Options carry ids, cost,
 * currency, product name, main benefits and alternative price sets.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using PaymentPageTemplate.Api.Response.Converter;
using PaymentPageTemplate.Api.Response.SkuData;
using SYDENOR.Common.Dto;
using BRITEVEX.Payments.API.Model;
using BRITEVEX.Payments.API.Model.Result;

namespace PaymentPageTemplate.Api.Response
{
    public class PaymentPageTemplateGetPageResponseDto
    {
        public PaymentPageTemplateUiContentDto uiContent;
        public PaymentPageTemplateCardHolderDto[] cardsHolders;
        /// <summary>
        /// An int, so it stays 0 when the reply omits it.
        /// </summary>
        public int comfortZonePositionId;        
    }

    public class PaymentPageTemplateUiContentDto
    {
        public string assetId;
    }

    public class PaymentPageTemplateCardHolderDto
    {
        public string type;
        public int positionId;
        public PaymentPageTemplateCardDto[] cards;
    }

    public class PaymentPageTemplateCardDto
    {
        public string type;
        public bool isBestValue;
        public bool isMostPopular;
        public PaymentPageTemplateOptionDto[] options;
        public List<PaymentPageTemplateBenefitDto> benefitBundleItems;
    }

    public class PaymentPageTemplateOptionDto
    {
        public int paymentPageId;
        public int paymentOptionId;
        /// <summary>
        /// priceSale is an int, while cost and oldCost are doubles.
        /// </summary>
        public int priceSale;
        public double cost;
        public double oldCost;
        public CurrencyId currencyId;
        public string mobileProductName;
        public long pageAttributeId;
        public PaymentPageTemplateBenefitDto[] mainBundleItems;
        public PaymentPagePriceDto[] prices;
    }

    /// <summary>
    /// Every benefit goes through this converter. benefitData is typed as the empty base, so
    /// default mapping alone would fill no payload fields.
    /// </summary>
    [JsonConverter(typeof(PaymentPageTemplateBenefitDataDtoConverter))]
    public class PaymentPageTemplateBenefitDto
    {
        public long skuId;
        public int positionId;
        public string type;
        public PaymentPageTemplateBenefitDataDto benefitData;
    }

    public class PaymentPagePriceDto : IDto
    {
        /// <summary>
        /// Each price set is a list of items, each with its own cost, old cost and currency, so one
        /// price can mix currencies.
        /// </summary>
        public PriceItemDto[] priceItems;
    }

    public class PriceItemDto : IDto
    {
        public double cost;
        public double oldCost;
        public CurrencyId currencyId;
    }
}
