/*
 * Turns one benefit DTO into a benefit model. It validates the DTO, casts its SKU id, and picks
 * the first injected data-model builder that accepts that SKU to build the benefit data. It also
 * maps the DTO's type string to a benefit type. An invalid DTO is logged and yields the shared
 * empty model instead of an exception, so callers check the result against Empty.
 */
using System.Collections.Generic;
using System.Linq;
using PaymentPageTemplate.Api.Response;
using PaymentPageTemplate.API.Model.Benefits;
using PaymentPageTemplate.Model.BenefitData.Builder;
using SYDENOR.Common.Model;
using Evtero.Ext.Extensions;
using XLog;

namespace PaymentPageTemplate.Model.Builder
{
    public class PaymentPageTemplateBenefitModelBuilder : IPaymentPageTemplateBenefitModelBuilder
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(PaymentPageTemplateBenefitModelBuilder));

        /// <summary>
        /// Only these exact strings are accepted; the default comparer is case-sensitive, so "Main"
        /// fails validation.
        /// </summary>
        private static readonly Dictionary<string, PaymentPageTemplateBenefitType> BundleItemTypesMap =
            new Dictionary<string, PaymentPageTemplateBenefitType>
            {
                {"main", PaymentPageTemplateBenefitType.Main},
                {"key", PaymentPageTemplateBenefitType.Key},
                {"additional", PaymentPageTemplateBenefitType.Additional},
                {"buy_button", PaymentPageTemplateBenefitType.BuyButton},
            };

        /// <summary>
        /// Array order matters: when several builders accept the same SKU, the earliest one in the
        /// array is used.
        /// </summary>
        private readonly IPaymentPageTemplateBenefitDataModelBuilder[] _benefitDataModelBuilders;

        public PaymentPageTemplateBenefitModelBuilder(IPaymentPageTemplateBenefitDataModelBuilder[] benefitDataModelBuilders)
        {
            _benefitDataModelBuilders = benefitDataModelBuilders;
        }

        public PaymentPageTemplateBenefitModel Build(PaymentPageTemplateBenefitDto benefitDto)
        {
            if (!Validate(benefitDto))
            {
                return PaymentPageTemplateBenefitModel.Empty;
            }
        
            var skuId = (SkuId) benefitDto.skuId;

            var dataModelBuilder = _benefitDataModelBuilders.FirstOrDefault(builder => builder.CanConvert(skuId));
            // An SKU that no builder accepts still produces a benefit, carrying undefined data
            // rather than failing.
            var benefitDataModel = dataModelBuilder != null ? dataModelBuilder.Build(benefitDto.benefitData) : PaymentPageTemplateBenefitDataModelBase.Undefined;

            // Validate has already confirmed that the type key exists, so this lookup finds it.
            return new PaymentPageTemplateBenefitModel(skuId, benefitDto.positionId,
                                                       BundleItemTypesMap[benefitDto.type], benefitDataModel);
        }

        private static bool Validate(PaymentPageTemplateBenefitDto benefitDto)
        {
            if (benefitDto == null)
            {
                Log.Error("The benefit dto is NULL");
                return false;
            }

            if (!BundleItemTypesMap.ContainsKey(benefitDto.type))
            {
                Log.Error($"Benefit type {benefitDto.type} is not supported.\r\n" +
                          $"                             Supported types: {string.Join(", ", BundleItemTypesMap.Keys)}");
                return false;
            }
        
            // Zero is a valid position; only negative values are rejected.
            if (benefitDto.positionId < 0)
            {
                Log.Error("Position ID in benefit dto has NEGATIVE value");
                return false;
            }

            return true;
        }
    }
}
