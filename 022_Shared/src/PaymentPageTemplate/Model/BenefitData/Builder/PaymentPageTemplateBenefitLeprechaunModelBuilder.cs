/*
 * Turns the payment page's Leprechaun benefit DTO into its view model. CanConvert accepts only
 * SkuId.Leprechaun, and Build casts the generic DTO to the Leprechaun DTO type before reading its
 * fields.
 */
using Core.HttpApi.Extensions;
using PaymentPageTemplate.API.Model.Benefits;
using PaymentPageTemplate.Api.Response.SkuData;
using SYDENOR.Common.Model;
using XLog;

namespace PaymentPageTemplate.Model.BenefitData.Builder
{
    public class PaymentPageTemplateBenefitLeprechaunModelBuilder : IPaymentPageTemplateBenefitDataModelBuilder
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("PaymentPageTemplateBenefitLeprechaunModelBuilder");

        public bool CanConvert(SkuId sku)
        {
            return sku == SkuId.Leprechaun;
        }

        public PaymentPageTemplateBenefitDataModelBase Build
        (
            PaymentPageTemplateBenefitDataDto leprechaunBenefitDataDto
        )
        {
            PaymentPageTemplateBenefitLeprechaunDataDto dto
                = leprechaunBenefitDataDto as PaymentPageTemplateBenefitLeprechaunDataDto;

            // The as cast yields null both for a null input and for any other DTO type, so either
            // case logs an error and returns the shared Empty model instead of throwing.
            if (dto == null)
            {
                Log.Error("Invalid Leprechaun data dto");
                return PaymentPageTemplateBenefitDataLeprechaunModel.Empty;
            }

            // multiplier, duration, bundleId and baseMultiplier are copied into the model in
            // constructor order, with no range checks on any of them.
            return new PaymentPageTemplateBenefitDataLeprechaunModel
            (
                dto.multiplier, 
                dto.duration,
                dto.bundleId,
                dto.baseMultiplier
            );
        }
    }
}
