/*
 * Turns a SlotoClubPoints benefit DTO into a model of its point quantity. Build casts the generic
 * DTO and checks it before constructing the model.
 */
using XLog;
using SYDENOR.Common.Model;
using PaymentPageTemplate.API.Model.Benefits;
using PaymentPageTemplate.Api.Response.SkuData;

namespace PaymentPageTemplate.Model.BenefitData.Builder
{
	public class PaymentPageTemplateBenefitSlotoClubModelBuilder : IPaymentPageTemplateBenefitDataModelBuilder
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("PaymentPageTemplateBenefitSlotoClubModelBuilder");

        public bool CanConvert(SkuId sku)
		{
			return sku == SkuId.SlotoClubPoints;
		}
        
        public PaymentPageTemplateBenefitDataModelBase Build(PaymentPageTemplateBenefitDataDto benefitDto)
        {
			PaymentPageTemplateBenefitSlotoClubPointsDataDto dto = 
				benefitDto as PaymentPageTemplateBenefitSlotoClubPointsDataDto;

            // Only negative quantities fail, so a quantity of 0 is accepted and produces a
            // zero-point model. A null or mistyped input logs an error and returns Empty.
            if (dto == null || dto.quantity < 0d)
            {
                Log.Error("Sloto club benefit dto is not valid");
                return PaymentPageTemplateBenefitDataSlotoClubModel.Empty;
            }

			return new PaymentPageTemplateBenefitDataSlotoClubModel(dto.quantity);
		}
    }
}
