/*
 * Converts a SnakesDiceRoll SKU's DTO into a model holding its number of dice rolls.
 */
using SYDENOR.Common.Model;
using PaymentPageTemplate.API.Model.Benefits;
using PaymentPageTemplate.Api.Response.SkuData;
using XLog;

namespace PaymentPageTemplate.Model.BenefitData.Builder
{
	public class PaymentPageTemplateBenefitSnakesDiceRollModelBuilder : IPaymentPageTemplateBenefitDataModelBuilder
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("PaymentPageTemplateBenefitSnakesDiceRollModelBuilder");

        public bool CanConvert(SkuId sku)
		{
			return sku == SkuId.SnakesDiceRoll;
		}
        
        public PaymentPageTemplateBenefitDataModelBase Build(PaymentPageTemplateBenefitDataDto benefitDataDto)
        {
			PaymentPageTemplateBenefitSnakesDiceRollDataDto dto = 
				benefitDataDto as PaymentPageTemplateBenefitSnakesDiceRollDataDto;

            // The null test runs first, so quantity is never read from a null reference. A
            // quantity of 0 or below is rejected with a logged error and the shared Empty model.
            if (dto == null || dto.quantity <= 0)
            {
                Log.Error("Invalid Snake & Ladders dice roll benefit dto");
                return PaymentPageTemplateBenefitDataSnakesDiceRollModel.Empty;
            }

			return new PaymentPageTemplateBenefitDataSnakesDiceRollModel(dto.quantity);
		}
    }
}
