/*
 * Converts a TrsPoints SKU's DTO into a model of its point quantity.
 */
using PaymentPageTemplate.Api.Response.SkuData;
using PaymentPageTemplate.API.Model.Benefits;
using SYDENOR.Common.Model;
using XLog;

namespace PaymentPageTemplate.Model.BenefitData.Builder
{
    public class PaymentPageTemplateBenefitTrsPointsModelBuilder : IPaymentPageTemplateBenefitDataModelBuilder
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("PaymentPageTemplateBenefitTrsPointsModelBuilder");

        public bool CanConvert(SkuId sku)
        {
            return sku == SkuId.TrsPoints;
        }

        public PaymentPageTemplateBenefitDataModelBase Build(PaymentPageTemplateBenefitDataDto benefitDataDto)
        {
            PaymentPageTemplateBenefitTrsPointsDataDto  dto =
                benefitDataDto as PaymentPageTemplateBenefitTrsPointsDataDto;

            // Unlike the SlotoClub builder, this one also rejects zero: any quantity of 0 or
            // below, or a null or mistyped DTO, logs an error and yields Empty.
            if (dto == null || dto.quantity <= 0)
            {
                Log.Error("Invalid TRS tickets benefit dto");
                return PaymentPageTemplateBenefitDataTrsPointsModel.Empty;
            }

            // Reached only with a positive quantity.
            return new PaymentPageTemplateBenefitDataTrsPointsModel(dto.quantity);			
        }
    }
}
